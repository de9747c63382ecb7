using UnityEngine;

public class BGScroller : MonoBehaviour {

	public float scrollSpeed;
	public SpriteRenderer ancho;
	public float tileSizeZ;
	

	// Use this for initialization
	void Start () {
        tileSizeZ = ancho.bounds.size.z;
        startPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
        // Mathf.Repeat wraps the offset into [0, tileSizeZ). For example, speed 2, tile 10 and
        // time 7 give 4.
        float newPosition = Mathf.Repeat(Time.time * scrollSpeed, tileSizeZ);
        transform.position = startPosition + Vector3.forward * newPosition;

    }

    private Vector3 startPosition;
}

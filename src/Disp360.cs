/*
 * Moves a bullet each physics step along the direction set by Init, pinned at height 5. It is
 * deactivated when it goes off screen or when its direction is zero.
 */
using UnityEngine;

public class Disp360 : MonoBehaviour {
    public float speed;
    private float scalador;
    [HideInInspector]
    public Vector3 direction; 
    public string impacto;
	public AudioClip impact;

    void OnEnable(){
        gameObject.layer = UnityConstants.Layers.Balas;
		transform.rotation = Quaternion.Euler(0f, 0f, 0f);
    }
       
	 void FixedUpdate() {
         transform.position += direction * Time.deltaTime * speed;
		 transform.position = new Vector3 (transform.position.x, 5, transform.position.z);
		     // A bullet that is never given a non-zero direction is deactivated on its first step.
		     if(direction == Vector3.zero){
		 	gameObject.SetActive(false);
		 }
         
        
    }

    public void Init(Vector3 dir){
        direction = dir;
    }

    void OnBecameInvisible(){
        gameObject.SetActive(false);
    }
}

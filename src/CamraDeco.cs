using UnityEngine;

/// <summary>
/// Has no state and does no per-frame work.
/// </summary>
public class CamraDeco : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

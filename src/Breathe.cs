/*
 * Glides the object toward Llegada, then bobs it along z around where it stopped while spinning it
 * about the world z axis, and then stops. Every enable restarts this from the current position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Breathe : MonoBehaviour {
    Vector3 startPos;
	public Vector3 positionA;
	Vector3 startPosn;
	float fraction;
	public Transform Llegada;
    public float amplitude = 10f;

    public float period = 5f;
    public float frequency = 1.0f;

    public  float delta = 1.5f;
    public float speed = 2;
	// Use this for initialization
	void Start () {
       
		startPosn = transform.position;
	}

     void OnEnable(){
		 startPosn = transform.position;
		 fraction = 0;
		 StartCoroutine(Lanzando());
	 }	

	IEnumerator Lanzando(){
		while (Vector3.Distance(transform.position, Llegada.position) > 1.25f){  
			transform.position =   Vector3.Lerp(transform.position, Llegada.position, 1 * Time.deltaTime);
        	yield return null;
        }
		startPosn = transform.position;
		StartCoroutine(Moviendo(15)); 
	}

	IEnumerator Moviendo(float tiempo){
		// fraction grows by speed per second, so this phase ends after 15 / speed seconds, for
		// example 7.5 s at speed 2. During it the z offset swings between plus and minus delta.
		while (fraction < tiempo)
        {
            fraction += Time.deltaTime * speed;
            Vector3 newPosition = startPosn;
            newPosition.z += delta * Mathf.Sin(Time.time * speed);
            transform.position = newPosition;

			// agregado girar
			transform.Rotate(0f, 0f, speed * 50 *Time.deltaTime, Space.World);
            yield return null;
        }
		fraction = 0;
		
	}
	
}

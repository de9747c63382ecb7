/*
 * Moves a spawned object to the entry point passed to Lanzar, holds it there 9 s, then sends it to
 * a fixed exit position. Nothing moves until Lanzar is called, since OnEnable only subscribes to
 * the pause event, which stops all coroutines. If Special is set, arrival also starts a loop that
 * fires miRueda every RatioDisp seconds, and that loop keeps running during the exit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BasicTransWait : MonoBehaviour {
	[HideInInspector]
    public Transform posini;
	[HideInInspector]
	public Transform posout;
	
	public Transform endout;
    float speed = 5;
	bool meParo;
	public bool Special;
	public RuedaDisp miRueda;

	float nextFire;
	public float RatioDisp; // lapsus entre bales
	

	
	void OnEnable () {
		GestorCosas.EnPausa += enPausa;
	}

	void enPausa() {
	StopAllCoroutines();
	}

	public void Lanzar(Transform miposini, Transform miposout){

		posini = miposini;
		posout = miposout;
		StartCoroutine(MoveToIni(posini));
	}

	IEnumerator MoveToIni(Transform destino)
        {
			transform.LookAt(GestorCosas.miBoss.position);
            while (Vector3.Distance(transform.position, destino.position) > 0.15f)
            {
                transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                // LerpUnclamped by 5 * deltaTime covers a fixed share of the remaining distance
                // each frame. MoveToOut instead moves at a constant 5 units per second.
                transform.position = Vector3.LerpUnclamped(transform.position, destino.position, speed * Time.deltaTime);
                yield return null;
            }
			
			if(Special){
				StartCoroutine(ShootingSp());
			}
			yield return new WaitForSeconds(9f);
			StartCoroutine(MoveToOut(posout));
			
			
            
        }

	IEnumerator ShootingSp(){
		yield return new WaitForSeconds(1f);
		while (Special)
            { 
            if(Time.time > nextFire){
            nextFire = Time.time + RatioDisp;
			miRueda.LanzaRueda();
            }
            yield return null;
			}

	}
	IEnumerator MoveToOut(Transform destino)
        {
			
			// The exit transform passed in is itself moved to (-2, 5, -5).
			destino.position = new Vector3(-2, 5, -5);
           
            while (Vector3.Distance(transform.position, destino.position) > 0.15f)
            {
                transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                transform.position = Vector3.MoveTowards(transform.position, destino.position, speed * Time.deltaTime);
                yield return null;
            }
			
            
        }// fin movetoout

	void OnDisable(){
		StopAllCoroutines();
		GestorCosas.EnPausa -= enPausa;
	}
}

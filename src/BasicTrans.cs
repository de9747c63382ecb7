/*
 * Flies an object, tagged Player on enable, from one of six random posini points to either centro
 * or a point in the other group, then toward the Salida exit. A coin flip in OnEnable picks the
 * route, and each leg's coroutine starts the next. Touching an Enemigo-tagged collider replaces
 * the route with one toward posini 4 or 5. The pause event stops all movement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BasicTrans : MonoBehaviour {

    public Transform[] posini;
	int punto;
	public Transform centro;

    float speed = 0.5f;

	Vector3 lookAt;

	bool meParo;

	public Transform Salida;
	// Use this for initialization
	void OnEnable () {
		GestorCosas.EnPausa += enPausa;

		 punto = Random.Range(0,6);
		this.gameObject.tag = "Player";
        transform.position = posini[punto].position;
		// Random.Range(0,6) gives 0 to 5. A start from 0 to 2 gets destination 4 or 5, and a start
		// from 3 to 5 gets a destination from 0 to 2.
		if(punto < 3){
			punto = Random.Range(4,6);
		} else {
			punto = Random.Range(0,3);
		}

		meParo = Random.Range(0, 2) == 1;
		if(meParo){
			StartCoroutine(MoveToCenter(centro));
		} else { 
			StartCoroutine(MoveToIni(posini[punto]));
		}
		lookAt = GestorCosas.miBoss.position;
		// The movement loops reset the rotation to identity every frame, so this facing only lasts
		// until movement begins. MoveToIni delays that by 2 s.
		transform.LookAt(lookAt);
		
	}

	void enPausa() {
	StopAllCoroutines();
	}


	void OnTriggerEnter(Collider bala){
		if(bala.CompareTag("Enemigo")){
			punto = Random.Range(4,6);
			StopAllCoroutines();
			StartCoroutine(MoveToIni(posini[punto]));
		}
	}
	
	IEnumerator MoveToIni(Transform destino)
        {
            yield return new WaitForSeconds(2);
            while (Vector3.Distance(transform.position, destino.position) > 0.15f)
            {
                transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                transform.position = Vector3.LerpUnclamped(transform.position, destino.position, speed * Time.deltaTime);
                yield return null;
            }
			StartCoroutine(MoveToDead(Salida));
            
        }

	IEnumerator MoveToCenter (Transform destino)
        {
		while (Vector3.Distance(transform.position, destino.position) > 0.15f)
            {
                transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                transform.position = Vector3.LerpUnclamped(transform.position, destino.position, speed * Time.deltaTime);
                yield return null;
            }
			yield return new WaitForSeconds(3f);
			StartCoroutine(MoveToDead(Salida));
		}

	IEnumerator MoveToDead(Transform destino)
        {
			// This moves the shared Salida transform itself to (-2, 5, -5), which affects every
			// object that references it.
			destino.position = new Vector3(-2, 5, -5);
            yield return new WaitForSeconds(2);
            while (Vector3.Distance(transform.position, destino.position) > 0.15f)
            {
                transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                transform.position = Vector3.LerpUnclamped(transform.position, destino.position, speed * Time.deltaTime);
                yield return null;
            }
        }

	void OnDisable(){
		GestorCosas.EnPausa -= enPausa;
		StopAllCoroutines();
	}
}

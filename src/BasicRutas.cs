/*
 * Drives an object along a named iTweenPath with iTween, pausing and resuming the tween on the
 * GestorCosas pause and play events. When the path ends, iTween calls Terminado on this object.
 * Terminado waits 2 s and then glides the object to the fixed point (-2, 5, -5).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BasicRutas : MonoBehaviour {
	public float tiempo;
	public string Ruta;
	public iTween.EaseType easeType;
	
	 Vector3 destino;
	// Use this for initialization
	void OnEnable () {
		GestorCosas.EnPausa += enPausa;
		GestorCosas.Jugando += onSigue;
		 
		iTween.MoveTo(this.gameObject, iTween.Hash("path", iTweenPath.GetPath(Ruta),"time",tiempo,"easeType", easeType,"onComplete","Terminado"
																										,"onCompleteTarget", this.gameObject));
	}

	void Terminado(){
		StartCoroutine(MoveToIni()); 
	}
	
	IEnumerator MoveToIni()
    {
        destino = new Vector3(-2, 5, -5);
        yield return new WaitForSeconds(2);
        while (Vector3.Distance(transform.position, destino) > 0.15f)
        {
            transform.rotation = Quaternion.Euler(0f, 0f, 0f);
            // Lerping by 2 * deltaTime closes a fixed share of the remaining gap each frame, about
            // 3% at 60 fps. The approach slows as it nears the point and stops at the 0.15
            // threshold.
            transform.position = Vector3.LerpUnclamped(transform.position, destino, 2 * Time.deltaTime);
            yield return null;
        }
    }

	void enPausa() {
        iTween.Pause(this.gameObject);
	}
	void onSigue() {
        iTween.Resume(this.gameObject);
	}

	void OnDisable(){
		GestorCosas.EnPausa -= enPausa;
		GestorCosas.Jugando -= onSigue;
	}
}

/*
 * Makes this enemy spawn the Atack1 prefab at yaw anguloY once every RatioDisp seconds while
 * puedoShot holds, after a fixed 2 s delay. The firing coroutine starts on enable and on
 * GestorCosas.Jugando, and the pause event stops it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AtaKLoco2 : MonoBehaviour {

    public GameObject Atack1;
    public float RatioDisp; // lapsus entre bales
	public float anguloY;
	float nextFire;
	bool puedoShot;

   void enPausa(){
        StopAllCoroutines();
    }
    void OnBecameVisible() {
    	puedoShot = true;
    }
    void OnEnable() {
    	GestorCosas.EnPausa += enPausa;
     GestorCosas.Jugando += enJuego;
   		puedoShot = true;
   		nextFire = 0;
		    StartCoroutine(MyCoroutine());
    }
    void enJuego(){
		nextFire = 0;
        StartCoroutine(MyCoroutine());
    }
    IEnumerator MyCoroutine() {
    	yield return new WaitForSeconds(2f);
        // Leaving view only clears puedoShot. Becoming visible again sets it but does not restart
        // a loop that has already ended; only OnEnable or Jugando start a new one.
        while (puedoShot){ 
            if(Time.time > nextFire){
            nextFire = Time.time + RatioDisp;
			      PoolManager.Spawn(Atack1, transform.position, Quaternion.Euler(0f,anguloY,0f));
        	}
            yield return null;
        }
    }
    void OnDisable(){
    	GestorCosas.EnPausa -= enPausa;
        GestorCosas.Jugando -= enJuego;
    	StopAllCoroutines();
    }
    void OnBecameInvisible() {
    	puedoShot = false;
    }
}

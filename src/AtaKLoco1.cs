/*
 * Fires timed three-bullet bursts from this enemy while puedoShot is set, spawning a shot effect
 * and the bullets through PoolManager. The firing coroutine starts on enable and again whenever
 * GestorCosas raises Jugando; it waits activaDisparo seconds and then checks every frame. The
 * pause event stops it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AtaKLoco1 : MonoBehaviour {

    public GameObject[] Balas;
    int QBala;
    public float RatioDisp; // lapsus entre bales
	public float AnguloY;
	public float activaDisparo = 3.5f;
	float nextFire;
	bool puedoShot;
	public string Disparo;
   void enPausa(){
        StopAllCoroutines();
    }
	void enJuego(){
		nextFire = 0;
        StartCoroutine(MyCoroutine());
    }
    void OnBecameVisible() {
    	puedoShot = true;
    }
    void OnEnable() {
   		puedoShot = true;
   		nextFire = 0;
   		GestorCosas.EnPausa += enPausa;
        GestorCosas.Jugando += enJuego;
		    StartCoroutine(MyCoroutine());
    }
    IEnumerator MyCoroutine() {
    	yield return new WaitForSeconds(activaDisparo);
        while (puedoShot){ 
            if(Time.time > nextFire){
            // nextFire is set before the burst, so the 0.4 s spent inside the burst counts toward
            // RatioDisp. With RatioDisp 1, a burst starts at t, ends at t+0.4, and the next one
            // starts at t+1.
            nextFire = Time.time + RatioDisp;
            // Random.Range with ints excludes the upper bound, so any Balas entry can be picked.
            // One prefab is picked per burst, and the 180, 175 and 185 degree yaws fan its three
            // bullets 5 degrees to either side.
            QBala = Random.Range(0, Balas.Length);
			 PoolManager.Spawn(Disparo, transform.position, Quaternion.Euler(0f,0f,0f));
             PoolManager.Spawn(Balas[QBala], transform.position, Quaternion.Euler(0f,180f,0f));
             yield return new WaitForSeconds(0.2f);
			 PoolManager.Spawn(Balas[QBala], transform.position, Quaternion.Euler(0f,175f,0f));
             yield return new WaitForSeconds(0.2f);
             PoolManager.Spawn(Balas[QBala], transform.position, Quaternion.Euler(0f,185f,0f));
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

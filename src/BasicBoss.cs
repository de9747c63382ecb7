/*
 * Moves a boss between the Puntos waypoints while turning it away from GestorCosas.miBoss.
 * OnEnable heads to Puntos[0] or Puntos[1]. On arrival the boss waits tiempo, plays Rota360 then
 * BossAnim, fires miRueda once and calls CheckCambio. CheckCambio picks any waypoint and starts
 * CambioPos, which ends by calling CheckCambio again, so the loop runs until the object is
 * disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BasicBoss : MonoBehaviour {

	public Transform[] Puntos;
	int posmov;
	float speed = 40;
	float tiempo = 3f;
	Transform target;
	public Animation miAnim;
	public string BossAnim;
	public RuedaDisp miRueda;
	public Transform newDest;
	// Use this for initialization
	void OnEnable () {
		posmov = Random.Range(0,2);
		target = GestorCosas.miBoss;
		StartCoroutine(PosIni(Puntos[posmov]));
		
	}
	
	 void OnBecameVisible() {
		this.gameObject.tag = "Bosses";
	 }

	IEnumerator PosIni(Transform destino)
    {
		
		while (Vector3.Distance(transform.position, destino.position) > 0.15f){  
			// Looking at position plus (position minus target) points the forward axis directly
			// away from the target.
			transform.LookAt(transform.position + (transform.position - target.position));
			transform.localPosition = Vector3.MoveTowards(transform.position, destino.position, speed * Time.deltaTime);
			yield return null;
		}
				yield return new WaitForSeconds(tiempo);
				miAnim.Play("Rota360");
				miAnim.PlayQueued(BossAnim);
				miRueda.LanzaRueda();
				
				
				CheckCambio();
				
				
    }

	void CheckCambio(){
		// The current waypoint can be picked again. In that case the move loop is skipped and only
		// the wait and the animations run.
		posmov = Random.Range(0, Puntos.Length);
		StartCoroutine(CambioPos(Puntos[posmov]));
	}

	IEnumerator CambioPos(Transform destino)
    {
		
        while (Vector3.Distance(transform.position, destino.position) > 0.15f){
			if(!miAnim.isPlaying){
				miAnim.Play(BossAnim);
			}
			transform.LookAt(transform.position + (transform.position - target.position));
				transform.localPosition = Vector3.MoveTowards(transform.position, destino.position, speed * Time.deltaTime);
				yield return null;
		}
				
				yield return new WaitForSeconds(tiempo);
				miAnim.Play("Rota360");
				miAnim.PlayQueued(BossAnim);
				
				CheckCambio();
				
    }

}// fin de clase

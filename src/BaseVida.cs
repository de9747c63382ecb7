/*
 * Tracks an enemy's health, taking damage from bullet triggers and flashing a hit material. At
 * zero health it awards points, spawns a death effect, may drop a gem and deactivates the object.
 * OnEnable refills health from vidas and adds myDifi to the shared Invocando.CantiDifi, and
 * OnDisable takes it back out, so the total follows the active enemies. Bosses mirror their health
 * into Invocando.lifeJefe.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BaseVida : MonoBehaviour {

    public int vidas;
    int mivida;
    public int puntos;
    public Material normal;
    public Material recibo;
    public SkinnedMeshRenderer suMesh;
    public int myDifi;
	int RanDrop;
	public string PosMuerte;
	public GameObject PoMuerte;
	public string miGema;
	public bool SoyBoss;
	public bool Agito;
	ZmbaCam miZumba;
	public string logro;
	public GestorDatos miGestor;
	int PlayerNow;
	public bool starbos;
	public bool ultronn;
	public bool creebos;

	// Use this for initialization
	void Start () {
		PlayerNow = PlayerPrefs.GetInt("PlayerActual");
		miZumba = GameObject.Find("SuperCam").GetComponent<ZmbaCam>();
		if(miZumba == null){
			miZumba = GameObject.Find("SuperCam").GetComponent<ZmbaCam>();
		}
	}

	 void  OnEnable () {
		int bestTopi = PlayerPrefs.GetInt ("BestTop");
		 if(bestTopi < 600){
		 	Mathf.Round(mivida/2);
		 }
		 
		miZumba = GameObject.Find("SuperCam").GetComponent<ZmbaCam>();
		if(miZumba == null){
			miZumba = GameObject.Find("SuperCam").GetComponent<ZmbaCam>();
		}

		this.gameObject.layer = UnityConstants.Layers.Balas;
		// Health is refilled on every enable, not just the first, so a re-enabled enemy starts at
		// full vidas.
		mivida = vidas;
		 suMesh.material = normal;
		Invocando.CantiDifi += myDifi;
		if(SoyBoss){
			Invocando.lifeJefe = mivida;
		}
	}


	void OnTriggerEnter(Collider bala){
		// A Disparo hit costs 1 health and a Misil hit 5. The bullet is deactivated first so it
		// cannot trigger again.
		if(bala.CompareTag("Disparo")){
			bala.gameObject.SetActive(false);
			TakeDamage(1);
		}
		if(bala.CompareTag("Misil")){
			bala.gameObject.SetActive(false);
			TakeDamage(5);
		}
	}

	IEnumerator MorirGo(){
		if(starbos && PlayerNow == 22){
			miGestor.CheckLogro(5);
		}
		if(starbos && PlayerNow == 16){
			miGestor.CheckLogro(6);
		}
		if(ultronn && PlayerNow == 3){
			miGestor.CheckLogro(4);
		}
		if(ultronn && PlayerNow == 4){
			miGestor.CheckLogro(0);
		}
		if(ultronn && PlayerNow == 26){
			miGestor.CheckLogro(2);
		}
		if(creebos && PlayerNow == 25){
			miGestor.CheckLogro(3);
		}
			yield return new WaitForSeconds(2f);
			
				miZumba.enabled = false;
			
	}

	 void OnBecameVisible() {
                    this.gameObject.tag = "Enemigo";
                }
	public void TakeDamage(int amount)
	{
		
		         
		mivida -=  amount;
		StartCoroutine(Recibo());
	
		if(mivida <= 0){
			// MorirGo runs on miZumba rather than here because this object is deactivated a few
			// lines below, and Unity stops the coroutines of an inactive object.
			miZumba.StartCoroutine(MorirGo());
			MasterCore.misPtos += puntos;
			PoolManager.Spawn(PosMuerte, transform.position, Quaternion.Euler(0f,0f,0f));
			// Random.Range with ints excludes the upper bound, so RanDrop is 0 to 9. Only 8 or 9
			// drop a gem, a 2 in 10 chance.
			RanDrop = Random.Range(0, 10);
			if(RanDrop > 7){
				PoolManager.Spawn(miGema, transform.position, transform.rotation);
			}
			
			
			this.gameObject.SetActive(false);
			
			if(Agito){
				miZumba.enabled = true;
			}	
		} 
		if(SoyBoss){
		 	Invocando.lifeJefe = mivida;
			miZumba.enabled = true;
			
		}
	}

	IEnumerator Recibo()
        
    {
        suMesh.material = recibo;
      
        yield return  new WaitForSeconds(0.02f);
        
        suMesh.material = normal;
    }

	void OnDisable(){
		Invocando.CantiDifi -= myDifi;
	}

}

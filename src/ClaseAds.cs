/*
 * Runs Unity Ads for the game. It shows an interstitial after a countdown of instance starts and
 * offers rewarded videos whose completion grants a reward chosen by key. The static contadorAds
 * survives across instances, and a completed rewarded view resets it to 5, which delays the next
 * interstitial. Aviso is shown whenever the wanted ad is not ready.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
public class ClaseAds : MonoBehaviour {
	public static ClaseAds instance = null;
	int tengoVideo;
	public bool borraTodo;
	public GameObject Aviso;
	public Text txAviso;
	public GestorDatos elachieve;
	[HideInInspector]
	public string laRecompensa;
	public DeslizArmas misArmas;
	public GestorDead misDead;
	int ads;
	int adstry;
	const int contadorReset = 15;
	public static int contadorAds = contadorReset;
	// Use this for initialization
	void Awake () {

		if(borraTodo){
			PlayerPrefs.DeleteAll();
		}
		Aviso.SetActive(false);
		ads = PlayerPrefs.GetInt("Ads");
		adstry = PlayerPrefs.GetInt("VideoHero");

		Advertisement.Initialize("YOUR_GAME_ID");

        if (instance != null && instance != this){ // keep a single instance
            Destroy(gameObject);
            return;
        }	
        instance = this;
	}

	void Start(){
		instance = this;
		// The counter starts at 15 and drops once per Start. At 0 or below an interstitial is
		// tried; if none is ready the counter stays at or below 0, so the next Start tries again.
		contadorAds--;
		if(contadorAds <= 0){
			ResetCont();
		}
		if(!Advertisement.IsReady()){
			Aviso.SetActive(true);
		}

	}

	public void ResetCont(){
		if(Advertisement.IsReady("video")){
			Advertisement.Show();
			contadorAds = 5;
		}
	}

	public void CierraAviso(){
		Aviso.SetActive(false);
	}
	
	public void ShowRewardedAd(string recompensa){
		laRecompensa = recompensa;
		    if (Advertisement.IsReady ("rewardedVideo"))
		    {
		        var options = new ShowOptions { resultCallback = Chequeando};
				
		        Advertisement.Show("rewardedVideo", options);
				
		    } else {
				Aviso.SetActive(true);
				}
	}

    /// <summary>
    /// Only a finished video grants the reward; skipped or failed ones just log.
    /// </summary>
    void Chequeando (ShowResult queCossa){
        switch (queCossa)
        {
            case ShowResult.Finished:
                 CompruebaPremio(); 
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
	}

	void CompruebaPremio(){
		Aviso.SetActive(false);
		// A key not listed here grants nothing. The armas and tryHero rewards also keep running
		// totals in PlayerPrefs.
		switch(laRecompensa){
			case "armas":
				contadorAds = 5;
				elachieve.CheckLogro(7);
				misArmas.EligeWP();
				
				ads++;
				PlayerPrefs.SetInt("Ads", ads);
			
			break;
			case "tryHero":
				contadorAds = 5;
				misDead.StarTryit();
				adstry++;
				PlayerPrefs.SetInt("VideoHero", adstry);
			break;
			case "getCoin":
				contadorAds = 5;
				misDead.GanaMonedas();
			break;
			case "ContiCoin":
				contadorAds = 5;
				misDead.ReviveAds();
			break;	
		}
	
	}



}

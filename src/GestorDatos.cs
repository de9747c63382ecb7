using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Playables;
#if UNITY_ANDROID
using UnityEngine.SocialPlatforms;
using UnityEngine.Purchasing;
#endif

public class GestorDatos : MonoBehaviour {

    int _total;
    int key;
    int oldPto;

    public AudioClip UiBeepFx;
    public GameObject bgmas;
    int userCancelled;
	
	
    public int BestTop
    {
        set { key = UnityEngine.Random.Range(0, int.MaxValue);  _total = value ^ key; } 
        get { return _total ^ key; } 
    }

    void Awake(){
        userCancelled = PlayerPrefs.GetInt("Conectado");
        if(userCancelled == 0){
            GameManager.Instance.Authenticate();
        }
    }

    public void Mandar(){  
        BestTop = MasterCore.misPtos;
        PlayerPrefs.SetInt("BestTop", BestTop);

		if(GameManager.Instance.Authenticated){
                Social.ReportScore(BestTop, "YOUR_LEADERBOARD_BEST_SCORE_ID", (bool success) => {
                });
        }
    }

    public void OnSignIn()
    {
        if (GameManager.Instance.Authenticated)
        {
            Social.ReportScore(BestTop, "YOUR_LEADERBOARD_BEST_SCORE_ID", (bool succes) =>
            {

            });
            GameManager.Instance.SignOut();
            GameManager.Instance.quiereConectar =  true;
            PlayerPrefs.SetInt("Conectado",1);
        }
        else
        {
            GameManager.Instance.Authenticate();
        }
    }

    public void OnAchievements()
    {
        GameManager.Instance.ShowAchievementsUI();
    }

    public void OnHighScores()
    {
        GameManager.Instance.ShowLeaderboardUI();
    }

    public void CheckLogro(int cual){
        switch(cual){
            case 0:
                if(GameManager.Instance.Authenticated){
                    GameManager.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_0");
                }
                PlayerPrefs.SetInt("Vegeta",1);
                break;
            case 1:
                if(GameManager.Instance.Authenticated){
                }
                PlayerPrefs.SetInt("ThugLife",1);
                break;
            case 2:
                if(GameManager.Instance.Authenticated){
                    GameManager.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_2");
                }
                PlayerPrefs.SetInt("OnePunch",1);
                break;
            case 3:
                if(GameManager.Instance.Authenticated){
                    GameManager.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_3");
                }
                PlayerPrefs.SetInt("Cthulhu",1);
                break;
            case 4:
                if(GameManager.Instance.Authenticated){
                    GameManager.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_4");
                }
                PlayerPrefs.SetInt("Goku",1);
                break;
            case 5:
                if(GameManager.Instance.Authenticated){
                    GameManager.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_5");
                } 
                PlayerPrefs.SetInt("DarthVader",1);
                break;
            case 6:
                if(GameManager.Instance.Authenticated){
                }
                PlayerPrefs.SetInt("BobaFett",1);
                break;
            case 7:
                if(GameManager.Instance.Authenticated){
                    GameManager.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_7");
                }
                PlayerPrefs.SetInt("Armero",1);
                break;
        }
    }




}

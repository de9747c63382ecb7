using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;

using System.Collections.Generic;
using GooglePlayGames.BasicApi;
#if (UNITY_IOS)
using UnityEngine.SocialPlatforms.GameCenter;
#endif

public class GameManager
{

    private static GameManager sInstance = new GameManager();

    private bool mAuthenticating = false;
    public string estado = "Connect";
    public bool quiereConectar;

    private Dictionary<string, bool> mUnlockedAchievements =
            new Dictionary<string, bool>();
    private Dictionary<string, int> mPendingIncrements =
        new Dictionary<string, int>();
    private Texture2D mScreenImage;

    // singleton accessors
    public static GameManager Instance
    {
        get
        {
            return sInstance;
        }
    }

    public void RestartLevel()
    {
        SceneManager.LoadScene("Juego");
    }

    public void QuitToMenu()
    {
        SceneManager.LoadScene("Juego");
    }

    public void CaptureScreenshot()
    {
        mScreenImage = new Texture2D(Screen.width, Screen.height);
        mScreenImage.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        mScreenImage.Apply();
        Debug.Log("Captured screen: " + mScreenImage);
    }


    public void UnlockAchievement(string achId)
    {
        // Only reported while the social platform is authenticated.
        if (Authenticated == true && !mUnlockedAchievements.ContainsKey(achId))
        {
            Social.ReportProgress(achId, 100.0f, (bool success) =>
            {
                //ignore
            });
            mUnlockedAchievements[achId] = true;
        }
    }

    public void IncrementAchievement(string achId, int steps)
    {
        if (mPendingIncrements.ContainsKey(achId))
        {
            steps += mPendingIncrements[achId];
        }
        mPendingIncrements[achId] = steps;
    }


    public void Authenticate()
    {
        if (Authenticated || mAuthenticating)
        {
            estado = Authenticated ? "Connected" : "Connecting";
            return;
        }

        PlayGamesClientConfiguration config = new
PlayGamesClientConfiguration.Builder().Build();
        GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);
        GooglePlayGames.PlayGamesPlatform.Activate();
        mAuthenticating = true;
        Social.localUser.Authenticate((bool success) =>
        {
            mAuthenticating = false;
            if (success == true)
            {
                estado = "Connected";
                quiereConectar = true;
                PlayerPrefs.SetInt("Conectado", 0);
            }
            else
            {
                estado = "Disconnected";
                quiereConectar = false;
                PlayerPrefs.SetInt("Conectado", 1);
            }
        });
    }

    public bool Authenticating
    {
        get
        {
            return mAuthenticating;
        }
    }

    public bool Authenticated
    {
        get
        {
            return Social.Active.localUser.authenticated;
        }
    }

    public void SignOut()
    {
        ((GooglePlayGames.PlayGamesPlatform)Social.Active).SignOut();
        estado = "Disconnected";
    }

    public void ShowLeaderboardUI()
    {
        quiereConectar = true;
        PlayerPrefs.SetInt("Conectado", 0);
        if (Authenticated == true)
        {
            Social.ShowLeaderboardUI();
        }
        else
        {
            Authenticate();
        }

    }

    public void ShowAchievementsUI()
    {
        quiereConectar = true;
        PlayerPrefs.SetInt("Conectado", 0);
        if (Authenticated == true)
        {
            Social.ShowAchievementsUI();
        }
        else
        {
            Authenticate();
        }
    }
}

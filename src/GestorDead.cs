/*
 * Runs the end-of-run screen. On enable it advances the trial-hero counters, renders a score
 * snapshot from a second camera into a PNG, and then picks between a revive offer and the reward
 * screen. A score of at least 50 with no continue used yet starts a countdown with revive buttons.
 * Otherwise, or once that countdown ends, ShowRegal chooses among the rating prompt, the gift
 * buttons and the earn button, and SacaTryDale may offer a random locked hero. Handlers that grant
 * or spend diamonds keep MasterCore.misDiam and the "Piedras" pref in step, and several of them
 * return to the main menu through miGestor.aMain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using System.IO;
using System;

public class GestorDead : MonoBehaviour
{
    /// <summary>
    /// Time when the next free gift unlocks. AfterCapture loads it from the "TimerRegalo" pref, and
    /// Update shows the time left until it.
    /// </summary>
    DateTime TimerRegalo;
    public GameObject BReviveAds, BReviveCoin, BContador, BRegalo, Bearn, bPlay, bSett, bExit, bLogro, bAirForce, bRegaloPack;
    int instAir;
    bool fail;
    public Text txRegalPack;
    public GameObject CamaRegal, bAbre, bSal, texBil;
    public Text TxtRegal, ShEarn, contador;
    public GestorCosas miGestor;
    int intento;
    public BuyTiempo miTimer;
    public GameObject Parits;
    public Animation tapa, caja;
    public string GemasBa;
    public Transform sitio;
    public Text GemasTx, Reward;
    public GameObject bShare, myScore;
    public Text myScortx;
    private bool xcontinue;
    /// <summary>
    /// Countdown value for the revive offer. Stcountdown shows it and lowers it once per second,
    /// and each mouse press in Update lowers it by one more, so tapping shortens the countdown.
    /// </summary>
    int tiempo = 9;
    public GameObject ShareCam;
    public Camera MainCam, mCam;
    public Texture2D snapshot;
    public Light milig;
    public GameObject Shareimg, TextMesh;
    public TextMesh tesmesg;
    public GameObject MenuRate;
    int partidas, siquiere, rateado;
    bool rateando;
    public GameObject[] ListShope;
    public GameObject posGHero;
    int RandomShop;
    string elsorteado;
    /// <summary>
    /// Set to 1 while a trial hero is active. It is mirrored in the "Probando" pref.
    /// </summary>
    int probando;
    /// <summary>
    /// Number of end screens left in the current trial. It is mirrored in the "Pruebas" pref.
    /// </summary>
    int pruebas;
    public List<GameObject> locktienda = new List<GameObject>();
    GameObject sorteo;
    public GameObject CartelTryHero, Regalico, ElBaul, GetGift, OpenFigt;
    public string pastisregal;
    public GameObject partismias;
    public Transform posRegal;
    public RenderTexture miRender;
    /// <summary>
    /// Trial hero shown on this screen. It stays null until SacaTryDale spawns one, so every use is
    /// null-checked.
    /// </summary>
    GameObject Tryit;
    /// <summary>
    /// Writes the texture as PNG to myphoto.png under the persistent data path. A new capture
    /// replaces the file from the previous one.
    /// </summary>
    public void SavePhoto(Texture2D miimg)
    {
        File.WriteAllBytes(Application.persistentDataPath + "/myphoto.png", miimg.EncodeToPNG());

    }
    public void SacaAviso()
    {
        bRegaloPack.SetActive(true);
    }
    /// <summary>
    /// Marks the pack as delivered by setting three pref flags to 1.
    /// </summary>
    public void YaEstaOk()
    {
        txRegalPack.text = Language.Get("PACKDONE");
        PlayerPrefs.SetInt("ThugLife", 1);
        PlayerPrefs.SetInt("UanPunch", 1);
        PlayerPrefs.SetInt("InstaladoAir", 1);
    }

    /// <summary>
    /// The pref holds a DateTime.ToBinary value stored as a string. A missing key reads as "0",
    /// which returns defaultValue instead of decoding a zero tick count.
    /// </summary>
    System.DateTime ReadTimestamp(string key, System.DateTime defaultValue)
    {
        // if there is no timestamp - return a default
        long temp = Convert.ToInt64(PlayerPrefs.GetString(key, "0"));
        if (temp == 0)
        {
            return defaultValue;
        }
        return System.DateTime.FromBinary(temp);
    }
    public void Compartir()
    {
        myScortx.text = "Score :" + PlayerPrefs.GetInt("Monos");
    }
    /// <summary>
    /// Switches to the share camera and renders cam into its target texture, then copies that
    /// texture into a Texture2D with ReadPixels. It saves the PNG and runs AfterCapture before
    /// returning, so the whole end-screen setup happens inside this call.
    /// </summary>
    Texture2D RTImage(Camera cam)
    {
        tesmesg.text = "Score :" + PlayerPrefs.GetInt("Monos");
        MainCam.enabled = false;
        mCam.enabled = true;
        RenderTexture currentRT = RenderTexture.active;
        RenderTexture.active = cam.targetTexture;
        cam.Render();
        Texture2D image = new Texture2D(cam.targetTexture.width, cam.targetTexture.height);
        image.ReadPixels(new Rect(0, 0, cam.targetTexture.width, cam.targetTexture.height), 0, 0, false);
        image.Apply();
        // Puts back the previously active render texture so that later rendering is not left
        // targeting the capture texture.
        RenderTexture.active = currentRT;
        SavePhoto(image);
        AfterCapture();

        return image;
    }
    /// <summary>
    /// Starts a three-game trial of the hero last chosen by Sortea. The hero is found by matching
    /// its name against ListShope, and its index becomes "PlayerActual". If no name matches, the
    /// current hero stays selected.
    /// </summary>
    public void StarTryit()
    {
        probando = 1;
        PlayerPrefs.SetInt("Probando", 1);
        pruebas = 3;
        PlayerPrefs.SetInt("Pruebas", 3);
        for (int i = 0; i < ListShope.Length; i++)
        {
            if (ListShope[i].name == elsorteado)
            {
                PlayerPrefs.SetInt("PlayerActual", i);
                print(elsorteado);
            }
        }
        miGestor.aMain();
    }
    /// <summary>
    /// A hero counts as locked while its prefs key is 0. With none locked, it returns null.
    /// </summary>
    GameObject Sortea()
    {
        locktienda.Clear();
        foreach (GameObject tiendatodo in ListShope)
        {
            int miclave = PlayerPrefs.GetInt(tiendatodo.name);
            if (miclave == 0)
            {
                locktienda.Add(tiendatodo.gameObject);
            }
        }
        if (locktienda.Count == 0)
        {
            return null;
        }
        // Random.Range with int arguments excludes the upper bound. For example, with 3 locked
        // heroes the index is 0, 1 or 2. The pick is stored in sorteo and elsorteado for StarTryit
        // and Entrega.
        RandomShop = UnityEngine.Random.Range(0, locktienda.Count);
        sorteo = locktienda[RandomShop];
        elsorteado = sorteo.name;
        print(elsorteado + " previo");
        return sorteo;

    }


    void OnEnable()
    {
        probando = PlayerPrefs.GetInt("Probando");
        txRegalPack.text = Language.Get("PACKAIR");
        Regalico.SetActive(false);
        OpenFigt.SetActive(false);

        rateando = false;
        CartelTryHero.SetActive(false);
        pruebas = PlayerPrefs.GetInt("Pruebas");
        // Each time the screen is enabled, one trial game is used up. After StarTryit sets 3, the
        // next three end screens read 2, 1 and 0.
        if (pruebas > 0)
        {
            pruebas = pruebas - 1;
            PlayerPrefs.SetInt("Pruebas", pruebas);
        }
        // When the count reaches 0 during a trial, the trial ends, "PlayerActual" is set to 11 and
        // "Probando" is cleared.
        if (pruebas == 0 && probando == 1)
        {
            PlayerPrefs.SetInt("PlayerActual", 11);
            PlayerPrefs.SetInt("Pruebas", pruebas);
            probando = 0;
            PlayerPrefs.SetInt("Probando", probando);
        }

        TextMesh.SetActive(true);
        MenuRate.SetActive(false);
        MainCam.enabled = false;
        ShareCam.SetActive(true);
        // RTImage has already saved the PNG and built the screen by the time it returns, so the
        // texture it returns is destroyed straight away.
        Destroy(RTImage(mCam));
    }
    /// <summary>
    /// Offers a trial only when no trial games remain and at least one hero is still locked. The
    /// hero is spawned at posGHero and scaled by 4.
    /// </summary>
    void SacaTryDale()
    {
        posGHero.SetActive(true);
        if (pruebas == 0 && Sortea() != null)
        {
            CartelTryHero.SetActive(true);
            Tryit = Instantiate(sorteo, posGHero.transform.position, posGHero.transform.rotation);

            Tryit.transform.localScale = Vector3.one * 4;

        }
    }
    void AfterCapture()
    {
        ShareCam.SetActive(false);
        TextMesh.SetActive(false);
        MainCam.enabled = true;
        Reward.text = Language.Get("EARN");
        // When no timestamp is stored, the default of now leaves no time remaining for Update to
        // show.
        TimerRegalo = ReadTimestamp("TimerRegalo", UnbiasedTime.Instance.Now());
        if (MasterCore.misPtos >= 50)
        {
            intento = PlayerPrefs.GetInt("Sigue");
            tiempo = 9;
            // Stops a countdown that may still be running, and also any other coroutine on this
            // component, before tiempo restarts from 9.
            StopAllCoroutines();
            if (intento == 0)
            {

                contador.text = "9";
                StartCoroutine(Stcountdown());
                BRegalo.SetActive(false);
                Bearn.SetActive(false);
                BContador.SetActive(true);
                BReviveAds.SetActive(true);
                BReviveCoin.SetActive(true);
                GetGift.SetActive(false);
            }
            // A "Sigue" value of 1 means a continue was already used, so the reward screen is
            // shown instead of another revive.
            if (intento == 1)
            {
                ShowRegal();
                if (!rateando)
                {
                    SacaTryDale();
                }
            }
        }
        else
        {
            ShowRegal();
            if (!rateando)
            {
                SacaTryDale();
            }
        }
    }
    /// <summary>
    /// The rating prompt appears only while "Rateado" is 0. It shows at the 10th game unless the
    /// player dismissed it, and at the 50th, 100th and 150th games regardless. It sets rateando,
    /// which stops callers from also offering a trial hero.
    /// </summary>
    void ShowRegal()
    {
        partidas = PlayerPrefs.GetInt("Partidas");
        siquiere = PlayerPrefs.GetInt("Cerrado");
        rateado = PlayerPrefs.GetInt("Rateado");
        if (rateado == 0)
        {
            if (partidas == 10 && siquiere == 0)
            {
                rateando = true;
                MenuRate.SetActive(true);
            }
            if (partidas == 150 || partidas == 100 || partidas == 50)
            {
                rateando = true;
                MenuRate.SetActive(true);
            }
        }
        // When the gift timer allows it, the free-gift button replaces the revive controls.
        if (miTimer.puedes)
        {
            BRegalo.SetActive(true);
            contador.text = string.Empty;
            TxtRegal.text = Language.Get("FREEG");
            ShEarn.text = Language.Get("GANAS");
            BReviveAds.SetActive(false);
            BReviveCoin.SetActive(false);
            BContador.SetActive(false);
            if (Tryit != null)
            {
                Tryit.SetActive(false);

            }

        }


        // This branch runs after the timer branch and overrides it. With 500 or more diamonds,
        // which is the price Entrega deducts, only GetGift remains. With fewer, BRegalo and Bearn
        // are shown whatever the timer says.
        if (MasterCore.misDiam >= 500)
        {
            GetGift.SetActive(true);

            BRegalo.SetActive(false);
            Bearn.SetActive(false);
            BReviveAds.SetActive(false);
            BReviveCoin.SetActive(false);
            BContador.SetActive(false);
            if (Tryit != null)
            {
                Tryit.SetActive(false);

            }
        }
        else
        {
            GetGift.SetActive(false);
            contador.text = string.Empty;
            BRegalo.SetActive(true);
            Bearn.SetActive(true);
            BReviveAds.SetActive(false);
            BReviveCoin.SetActive(false);
            BContador.SetActive(false);
        }
    }
    /// <summary>
    /// Setting "Cerrado" to 1 suppresses only the 10-game prompt, not the later ones.
    /// </summary>
    public void NoRate()
    {
        MenuRate.SetActive(false);
        siquiere = 1;
        PlayerPrefs.SetInt("Cerrado", 1);
    }
    /// <summary>
    /// Two seconds after the store page opens, this clears the screen and shows the gift button
    /// with the reward camera.
    /// </summary>
    IEnumerator StarReward()
    {
        yield return new WaitForSeconds(2f);
        DesactivaTodo();
        BRegalo.SetActive(true);
        CamaRegal.SetActive(true);
    }
    public void Rateus()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.dradaro.blockyairforce");
        rateado = 1;
        PlayerPrefs.SetInt("Rateado", 1);
        StartCoroutine(StarReward());
    }

    /// <summary>
    /// Opens the chest view only when the gift timer allows it.
    /// </summary>
    public void aBaul()
    {
        if (miTimer.puedes)
        {
            DesactivaTodo();
            ElBaul.SetActive(true);
            CamaRegal.SetActive(true);
            bAbre.SetActive(true);
        }



    }

    public void AbreGift()
    {
        Regalico.GetComponent<Animation>().Play("StreDale");
    }

    /// <summary>
    /// Draws a new random locked hero, which may differ from the one offered for trial. If every
    /// hero is already unlocked, it returns before spending anything.
    /// </summary>
    public void Entrega()
    {
        if (Sortea() == null)
        {
            return;
        }
        PoolManager.Spawn(pastisregal, posRegal.position, posRegal.rotation);
        partismias.SetActive(true);
        Regalico.SetActive(false);


        GameObject mimonkey = Instantiate(sorteo, posRegal.position, posRegal.rotation);
        mimonkey.transform.SetParent(posRegal);
        mimonkey.transform.localScale = Vector3.one;
        // Setting the hero's pref key to 1 makes Sortea treat it as unlocked from then on.
        PlayerPrefs.SetInt(sorteo.name, 1);
        // ShowRegal shows GetGift, the way into this path, only when at least 500 diamonds are
        // held.
        MasterCore.misDiam -= 500;
        PlayerPrefs.SetInt("Piedras", MasterCore.misDiam);

        // Returns to the main menu after 4 seconds.
        StartCoroutine(salBaul());

    }
    public void AFreeGift()
    {
        DesactivaTodo();
        OpenFigt.SetActive(true);
        Regalico.SetActive(true);
        if (Tryit != null)
        {
            Tryit.SetActive(false);

        }

        CamaRegal.SetActive(true);
    }
    /// <summary>
    /// Restores the menu buttons and hides the chest view. The salBaul coroutine is a separate
    /// member.
    /// </summary>
    public void SalBaul()
    {

        posGHero.SetActive(false);
        bSal.SetActive(false);
        texBil.SetActive(false);
        bPlay.SetActive(true);
        bSett.SetActive(true);
        bExit.SetActive(true);
        CamaRegal.SetActive(false);
        bAbre.SetActive(false);
    }
    /// <summary>
    /// Opens the chest and adds 200 to 499 diamonds, because the upper bound is exclusive. The
    /// balance comes from the "Piedras" pref, for example 300 plus 250 gives 550. The result is
    /// written back to both the pref and MasterCore.misDiam, and the main menu follows after 4
    /// seconds.
    /// </summary>
    public void abrelo()
    {
        StartCoroutine(salBaul());
        posGHero.SetActive(false);

        Parits.SetActive(true);
        bAbre.SetActive(false);
        texBil.SetActive(true);
        tapa.enabled = true;
        caja.enabled = true;
        bSal.SetActive(true);
        int misPiedras = PlayerPrefs.GetInt("Piedras");
        int miPremio = UnityEngine.Random.Range(200, 500);
        misPiedras += miPremio;

        Reward.text = "Get " + miPremio + " more!";
        PlayerPrefs.SetInt("Piedras", misPiedras);
        PlayerPrefs.SetInt("Abrir", 1);
        GemasTx.text = misPiedras.ToString();
        MasterCore.misDiam = misPiedras;


    }
    IEnumerator salBaul()
    {
        yield return new WaitForSeconds(4f);
        miGestor.aMain();

    }
    void RewardCoin()
    {
        int miPremio = UnityEngine.Random.Range(20, 60);
        texBil.SetActive(true);
        Bearn.SetActive(false);
        Reward.text = Language.Get("EARN") + miPremio;
    }
    /// <summary>
    /// Shows the time left until TimerRegalo as HH:MM:SS while the gift is locked. For example, 1 h
    /// 5 min 9 s displays as 01:05:09.
    /// </summary>
    void Update()
    {

        TimeSpan timeDif = TimerRegalo - UnbiasedTime.Instance.Now();

        if (Input.GetMouseButtonDown(0))
        {
            tiempo = tiempo - 1;
        }
        if (!miTimer.puedes)
        {
            if (timeDif.Seconds > 0)
            {
                TxtRegal.text = "Next in :" + string.Format("{0:D2}:{1:D2}:{2:D2}", timeDif.Hours, timeDif.Minutes, timeDif.Seconds);
            }
        }

    }
    /// <summary>
    /// Resumes the run in the Continuar state. Setting "Sigue" to 1 means the next AfterCapture
    /// skips the revive offer.
    /// </summary>
    public void ReviveAds()
    {
        miGestor.Estadeando(GestorCosas.Estados.Continuar);
        GestorCosas.CambiaEstado(GestorCosas.Estados.Continuar);
        PlayerPrefs.SetInt("Sigue", 1);
        myScore.SetActive(false);
        ShareCam.SetActive(false);
        mCam.enabled = false;




    }
    public void ReviveCoin()
    {
        // More than 49 means at least the 50 that are deducted, so the balance cannot drop below
        // zero here.
        if (MasterCore.misDiam > 49)
        {
            MasterCore.misDiam -= 50;
            miGestor.Estadeando(GestorCosas.Estados.Continuar);
            GestorCosas.CambiaEstado(GestorCosas.Estados.Continuar);
            PlayerPrefs.SetInt("Sigue", 1);
            PlayerPrefs.SetInt("Piedras", MasterCore.misDiam);
            myScore.SetActive(false);
            ShareCam.SetActive(false);
            mCam.enabled = false;

        }
    }


    /// <summary>
    /// Starting from 9 with no taps, this shows 9 down to 0 over about ten seconds and exits once
    /// tiempo reaches -1. It then hides the revive controls and moves on to the reward screen.
    /// </summary>
    IEnumerator Stcountdown()
    {
        while (tiempo >= 0)
        {
            yield return new WaitForSeconds(1f);
            contador.text = tiempo.ToString();
            tiempo--;
        }
        BReviveAds.SetActive(false);
        BReviveCoin.SetActive(false);
        BContador.SetActive(false);
        contador.text = string.Empty;
        ShowRegal();
        if (!rateando)
        {
            SacaTryDale();
        }


    }
    /// <summary>
    /// Adds 80 to 159 diamonds to both MasterCore.misDiam and the "Piedras" pref.
    /// </summary>
    public void RewarCoinOk()
    {
        int miPremio = UnityEngine.Random.Range(80, 160);
        texBil.SetActive(true);
        Bearn.SetActive(false);
        Reward.text = Language.Get("EARN") + miPremio;
        MasterCore.misDiam += miPremio;
        PlayerPrefs.SetInt("Piedras", MasterCore.misDiam);
    }
    /// <summary>
    /// Grants the same reward as RewarCoinOk.
    /// </summary>
    public void GanaMonedas()
    {
        int miPremio = UnityEngine.Random.Range(80, 160);
        texBil.SetActive(true);
        Bearn.SetActive(false);
        Reward.text = Language.Get("EARN") + miPremio;
        MasterCore.misDiam += miPremio;
        PlayerPrefs.SetInt("Piedras", MasterCore.misDiam);
    }

    /// <summary>
    /// Hides every panel and button this screen uses. Callers then turn on only the elements they
    /// need.
    /// </summary>
    void DesactivaTodo()
    {
        OpenFigt.SetActive(false);
        GetGift.SetActive(false);
        ElBaul.SetActive(false);
        Regalico.SetActive(false);
        if (Tryit != null)
        {
            Tryit.SetActive(false);

        }
        CartelTryHero.SetActive(false);
        MenuRate.SetActive(false);
        Bearn.SetActive(false);
        bShare.SetActive(false);
        bPlay.SetActive(false);
        bSett.SetActive(false);
        bExit.SetActive(false);
        bLogro.SetActive(false);
        bAirForce.SetActive(false);
        bRegaloPack.SetActive(false);
        CamaRegal.SetActive(false);
        bAbre.SetActive(false);
        BRegalo.SetActive(false);
        Shareimg.SetActive(false);
        myScore.SetActive(false);
        posGHero.SetActive(false);

    }

}

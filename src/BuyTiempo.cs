/*
 * Runs the daily reward menu and a repeating gift countdown, keeping every deadline in PlayerPrefs
 * as DateTime.ToBinary strings through ReadTimestamp and WriteTimestamp. Awake restores the
 * deadlines, clears the three weapon types whose timers have passed, and sets up the day buttons
 * around the current day "activado". Each frame Update shows the daily menu once its deadline
 * passes while GestorCosas is in menu mode. It also counts down the gift timer; once that has
 * expired and the gift was opened, it sets the next, longer interval and schedules a matching
 * notification. SumaDia, called from the day buttons, advances the day and hides the menu again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BuyTiempo : MonoBehaviour
{
    public Text hora;
    public GameObject MenuDia;
    public GameObject menuPly;

    private DateTime TimerDia;
    private DateTime TimerRegalo;
    private DateTime TimerArma1;
    private DateTime TimerArma2;
    private DateTime TimerArma3;

    int Regalado;
    int abierto;
    public OneSigSt miOne;

    public Button[] BotonDia;
    public Sprite check;
    int activado = 1;
    int numBotonDia;

    [HideInInspector]
    public bool puedes;
    public bool sacaDia;
    bool regalacosa;

    void Awake()
    {
        MenuDia.SetActive(false);
        Regalado = PlayerPrefs.GetInt("Regalados");
        abierto = PlayerPrefs.GetInt("Abrir");

        // On first launch the daily menu becomes due 5 seconds from now and the gift 10 seconds
        // from now. Missing weapon timers default to now, so they already count as expired below.
        TimerDia = ReadTimestamp("TimeDia", UnbiasedTime.Instance.Now().AddSeconds(5));
        TimerRegalo = ReadTimestamp("TimerRegalo", UnbiasedTime.Instance.Now().AddSeconds(10));
        TimerArma1 = ReadTimestamp("TimerAmar1", UnbiasedTime.Instance.Now());
        TimerArma2 = ReadTimestamp("TimerAmar2", UnbiasedTime.Instance.Now());
        TimerArma3 = ReadTimestamp("TimerAmar3", UnbiasedTime.Instance.Now());

        TimeSpan timago1 = TimerArma1 - UnbiasedTime.Instance.Now();
        TimeSpan timago2 = TimerArma2 - UnbiasedTime.Instance.Now();
        TimeSpan timago3 = TimerArma3 - UnbiasedTime.Instance.Now();

        if (timago1.TotalSeconds <= 0)
        {
            PlayerPrefs.SetInt("Tipo1", 0);
        }
        if (timago2.TotalSeconds <= 0)
        {
            PlayerPrefs.SetInt("Tipo2", 0);
        }
        if (timago3.TotalSeconds <= 0)
        {
            PlayerPrefs.SetInt("Tipo3", 0);
        }

        // An absent key reads as 0 and is raised to day 1.
        activado = PlayerPrefs.GetInt("activado");
        if (activado < 1)
        {
            activado = 1;
        }

        foreach (Button item in BotonDia)
        {
            // Every button's GameObject name must be an integer, its day number; Int16.Parse
            // throws otherwise. With activado 3: button "3" is white and clickable, "1" and "2"
            // are hidden with their text cleared, and "4" and above are grey and disabled.
            numBotonDia = Int16.Parse(item.gameObject.name);

            if (numBotonDia == activado)
            {
                item.GetComponent<Image>().color = Color.white;
                item.GetComponent<Button>().enabled = true;
            }
            else if (numBotonDia < activado)
            {
                item.GetComponent<Image>().enabled = false;
                item.GetComponent<Button>().enabled = false;
                item.GetComponentInChildren<Text>().text = string.Empty;
            }
            else
            {
                item.GetComponent<Image>().color = Color.grey;
                item.GetComponent<Button>().enabled = false;
            }

        }

        // Only the exact value 31 stops the daily menu from appearing.
        if (activado == 31)
        {
            regalacosa = false;
        }
        else
        {
            regalacosa = true;
        }
    }

    IEnumerator CloseRegalo()
    { 
        yield return new WaitForSeconds(0.8f);
        menuPly.SetActive(true);
        MenuDia.SetActive(false);
    }

        /// <summary>
        /// Moves to the next day and pushes the next daily menu 86400 seconds (24 hours) ahead.
        /// Menus swap back after 0.8 s through CloseRegalo.
        /// </summary>
        public void SumaDia()
    {
        activado += 1;
        PlayerPrefs.SetInt("activado", activado);
        TimerDia = UnbiasedTime.Instance.Now().AddSeconds(86400.0);
        WriteTimestamp("TimeDia", TimerDia);
        StartCoroutine(CloseRegalo());
    }

    void Update()
    {
        sacaDia = GestorCosas.EsMenu;

        TimeSpan timedia = TimerDia - UnbiasedTime.Instance.Now();

        // Stays true every frame until SumaDia moves TimerDia forward, so these menus are forced
        // on repeatedly while the reward waits.
        if (timedia.TotalSeconds < 0 && sacaDia && regalacosa)
        {
            GetComponent<GestorCosas>().MenuWP.SetActive(false);
            GetComponent<GestorCosas>().Todopj.SetActive(false);
            GetComponent<GestorCosas>().MenuDead.SetActive(false);
            MenuDia.SetActive(true);
            menuPly.SetActive(false);
        }

        //NO TOCAR ESTO SI NO, NADA FUNCIONA

        TimeSpan timetotal = TimerRegalo - UnbiasedTime.Instance.Now();

        if (timetotal.TotalSeconds < 0)
        {
            puedes = true;
            hora.text = string.Empty;
            // abierto is only loaded from "Abrir" in Awake. Each branch sets it to 0, so at most
            // one branch runs per frame even though they are separate ifs. Intervals grow by
            // stage: 0 → 120 s, 1 → 300 s, 2 → 1800 s, 3 → 3600 s, and 4 or more → 21600 s, the
            // last repeating.
            if (Regalado == 0 && abierto == 1)
            {
                print("hago 1");
                TimerRegalo = UnbiasedTime.Instance.Now().AddSeconds(120.0);
                WriteTimestamp("TimerRegalo", TimerRegalo);
                PlayerPrefs.SetInt("Regalados", 1);
                Regalado = 1;
                abierto = 0;
                PlayerPrefs.SetInt("Abrir", 0);
                Debug.Log("configurando regalo");
                miOne.PostNotification(120);
            }
            if (Regalado == 1 && abierto == 1)
            {
                TimerRegalo = UnbiasedTime.Instance.Now().AddSeconds(300.0);
                WriteTimestamp("TimerRegalo", TimerRegalo);
                PlayerPrefs.SetInt("Regalados", 2);
                Regalado = 2;
                abierto = 0;
                PlayerPrefs.SetInt("Abrir", 0);
                Debug.Log("configurando regalo");
                miOne.PostNotification(300);
            }
            if (Regalado == 2 && abierto == 1)
            {
                TimerRegalo = UnbiasedTime.Instance.Now().AddSeconds(1800.0);
                WriteTimestamp("TimerRegalo", TimerRegalo);
                PlayerPrefs.SetInt("Regalados", 3);
                Regalado = 3;
                abierto = 0;
                PlayerPrefs.SetInt("Abrir", 0);
                miOne.PostNotification(1800);
            }
            if (Regalado == 3 && abierto == 1)
            {
                TimerRegalo = UnbiasedTime.Instance.Now().AddSeconds(3600.0);
                WriteTimestamp("TimerRegalo", TimerRegalo);
                PlayerPrefs.SetInt("Regalados", 4);
                Regalado = 4;
                abierto = 0;
                PlayerPrefs.SetInt("Abrir", 0);
                miOne.PostNotification(3600);
            }
            if (Regalado > 3 && abierto == 1)
            {
                TimerRegalo = UnbiasedTime.Instance.Now().AddSeconds(21600.0);
                WriteTimestamp("TimerRegalo", TimerRegalo);
                PlayerPrefs.SetInt("Regalados", 5);
                Regalado = 5;
                abierto = 0;
                PlayerPrefs.SetInt("Abrir", 0);
                miOne.PostNotification(21600);
            }

        }
        else
        {
            // Shows the remaining gift time as HH:MM:SS; for example 5400 s left shows 01:30:00.
            // Only the Hours part is used, so whole days would not show; the longest interval here
            // is 6 hours.
            hora.text = string.Format("{0:D2}:{1:D2}:{2:D2}",timetotal.Hours, timetotal.Minutes, timetotal.Seconds);
            puedes = false;
        }
    }


    void OnApplicationPause(Boolean paused)
    {
        // Saves the gift deadline when the app is paused and reloads it on resume; if the key is
        // missing, the gift becomes due 60 seconds later.
        if (paused)
            WriteTimestamp("TimerRegalo", TimerRegalo);
        else
            TimerRegalo = ReadTimestamp("TimerRegalo", UnbiasedTime.Instance.Now().AddSeconds(60.0));
    }

    void OnApplicationQuit()
    {
        WriteTimestamp("TimerRegalo", TimerRegalo);
    }

    DateTime ReadTimestamp(string key, DateTime defaultValue)
    {
        // The stored "0" default means no value, so the caller's default is returned. A
        // non-numeric string makes Convert.ToInt64 throw.
        long temp = Convert.ToInt64(PlayerPrefs.GetString(key, "0"));
        if (temp == 0)
            return defaultValue;
        return DateTime.FromBinary(temp);
    }

    void WriteTimestamp(string key, DateTime time)
    {
        PlayerPrefs.SetString(key, time.ToBinary().ToString());
    }
}

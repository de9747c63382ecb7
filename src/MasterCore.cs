/*
 * Keeps the score and diamond display in step with the static misPtos and misDiam, stores the best
 * score and diamond total in PlayerPrefs, and runs the pause and three-second resume countdown.
 * The GestorCosas Jugando event starts a half-second refresh loop, and Moris stops it and saves.
 * Resuming goes through NoPausar, Stcountdown and End, which switch both GestorCosas and miGestor
 * back to Jugando.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MasterCore : MonoBehaviour {
	public Text Ptos;
    public int mitiempo;
	public Text Diaman;
	public Text DiamanWP;
	public Text PuasaCT;
	public GameObject TxPausa;
	public GameObject bPausa;
	public GameObject BackPau;
	/// <summary>
	/// Static so other scripts, such as Invocando, can read the running score.
	/// </summary>
	public static int misPtos;
	public static int misDiam;
	private int oldDia;
	private int oldPto;
	public GestorCosas miGestor;
	private bool jugando;
	private IEnumerator marcadores;
	public Animation masPtos;

	void Awake () {
		TxPausa.SetActive(false);
		bPausa.SetActive (false);
		BackPau.SetActive (false);
		// Monos holds the best score and Piedras the diamond total; a negative total is reset to 0
		// and saved.
		oldPto = PlayerPrefs.GetInt ("Monos");
		oldDia = PlayerPrefs.GetInt ("Piedras");
		misDiam = oldDia;
		if (misDiam < 0) {
			misDiam = 0;
			PlayerPrefs.SetInt ("Piedras", 0);
		}
	}

	void OnEnable(){
		GestorCosas.Jugando+=enJuego;
		GestorCosas.Moris+=enPierde ;
	}

	void enPierde()
	{
		jugando = false;
		// The best score is written only when beaten, while diamonds are always saved.
		if (misPtos>oldPto){
			PlayerPrefs.SetInt ("Monos", misPtos);
		}
		PlayerPrefs.SetInt ("Piedras", misDiam);
	}

    IEnumerator Stcountdown()
    {
        mitiempo = 3;
        BackPau.SetActive(false);
        // A mitiempo of 3 shows 3, 2 and 1 for a second each, then End resumes play.
        while (mitiempo > 0)
        {
            PuasaCT.text = mitiempo.ToString();
            yield return new WaitForSeconds(1f);
            --mitiempo;
        }
        yield return null;
        End();
    }

	void End()
		
	{
		PuasaCT.text = string.Empty;
		TxPausa.SetActive(false);
		GestorCosas.CambiaEstado (GestorCosas.Estados.Jugando);
		miGestor.Estadeando (GestorCosas.Estados.Jugando);
	}

	void Start () {
		BackPau.SetActive (false);
		// Shows the stored best score until play starts.
		Ptos.text = oldPto.ToString();
		Diaman.text = misDiam.ToString();
		DiamanWP.text = misDiam.ToString();
	}
		
	IEnumerator Marcadores()
	{	
		int old = misPtos;
		while (jugando) {
			bPausa.SetActive (true);
			Ptos.text = misPtos.ToString();
			Diaman.text = misDiam.ToString();
			masPtos.enabled = true;
			DiamanWP.text = misDiam.ToString();
			// Plays the score animation only when misPtos changed since the previous half-second
			// tick.
			if (old!=misPtos) {
				masPtos.Play ();
			}
			old = misPtos;
			yield return new WaitForSeconds (0.5f);
		}
	}

	public void NoPausar(){
		TxPausa.SetActive(true);
        mitiempo = 3;
        PuasaCT.text = "3";
        StartCoroutine(Stcountdown());
	}

	public void Pausar(){
		BackPau.SetActive(true);
		miGestor.Estadeando (GestorCosas.Estados.EnPausa);
	}

	void enJuego()
	{
		Ptos.text = oldPto.ToString ();
		bPausa.SetActive (true);
		BackPau.SetActive (false);
		jugando = true;
		// Stops any earlier loop first so only one refresh loop runs.
		if (marcadores != null) {
			StopCoroutine (marcadores);
		}
		marcadores = Marcadores ();
		StartCoroutine (marcadores);
	}

	private void OnDisable()
	{
		GestorCosas.Jugando-=enJuego;
		GestorCosas.Moris-=enPierde;
	}

	public void ArmaCarga(int tipo){
		PlayerPrefs.SetInt ("WeaponActual", tipo);
	}
}

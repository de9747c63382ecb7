/*
 * Runs the game's top-level flow: a static Estados value tracks whether the player is in the menu,
 * playing, paused, dead or continuing, and Estadeando switches it while toggling panels, the
 * spawner and hero movement and raising the matching static event. Awake reads saved preferences
 * to choose a hero, either the stored index or a random unlocked one, and Start instantiates it
 * and enters the menu state. Button handlers swap shop, settings and language panels, and Update
 * maps the Escape key onto exit, pause, resume or reload with a short lockout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class GestorCosas : MonoBehaviour  {

    //Estados //////////////////////////////////
    public enum Estados { Jugando, EnPausa, Menude, Morir, Continuar }
    /// <summary>
    /// Static, so it outlives a scene reload; Start sets it back to Menude after every load.
    /// </summary>
    public static Estados estado = Estados.Menude;

    public delegate void EstadoActual();
	public static event EstadoActual Moris,Jugando,EnPausa,Continuar,Menude;
	
    /// <summary>
    /// Index into miPlayer of the saved hero; it must be in range for miPlayer.
    /// </summary>
    int PlayerNow;

    GameObject SlecPlayer;
    ControlHero MueveLocos;
    public GameObject[] miPlayer = new GameObject[0];
    public Image Logo;
    public Animation LogoOut;
    public Text logintx;
    
    public GameObject Manita;
    public Invocando TiraLocos; //Scripts
    public Canvas MenuPlay,MenuSPj;
    public GameObject MenuWP;
    public GameObject menulg;
    public Canvas MenuSett;
    public GameObject ActivaParti;
    public GameObject Flash;
    public GameObject CompraPj,CompraAm;
    public GameObject TocaStart,EligePj;
    public GameObject BloqueCompr,Todopj,BloqueWeapo,MainCamera;
    public GameObject MenuDead;
    int partidas;
    public static Transform miBoss;
    public AudioSource miAudio;
    public AudioClip aPlay;
    public static int powerup;
    public List<GameObject> locktienda = new List<GameObject>();
    public GameObject bSlot;
    public bool decompraS;
    public GameObject gmas;
    public GestorDatos miMAster;
    private bool jugado;
    private int primeravez;
    public GameObject CarteExit;
    bool usamenu;
    public GameObject elRegal;
	public OneSigSt miOne;
    public GameObject tutorial;
    int usado;
    public CreaBack miDeco;
    int randomizado;
    public int RandomCoge;
    GameObject sorteo;

    //Compra
    public GameObject bckgCompraPj;
	public Text txCompraPj;
    public GameObject bckgAvisoSet;
    public Text txRestoSet;
    
    void Awake(){
        usado = PlayerPrefs.GetInt("TutoIntro");
        if(usado == 1){
            tutorial.SetActive(false);
        }
        tutorial.SetActive(false);
        // A zero GuardaPrimer marks the first launch: the hero index defaults to 2 and the flag is
        // saved, so later launches read PlayerActual and the played-games count instead.
        primeravez = PlayerPrefs.GetInt("GuardaPrimer");
        usamenu = true;
        if(primeravez == 0){
            primeravez = 1;
            PlayerPrefs.SetInt("GuardaPrimer", 1);
            PlayerNow = 2;
            PlayerPrefs.SetInt("PlayerActual", 2);
            PlayerPrefs.SetInt("EnderLol",1);
        }else{
            partidas = PlayerPrefs.GetInt("Partidas");
            PlayerNow = PlayerPrefs.GetInt("PlayerActual");
        }
            SlecPlayer = miPlayer[PlayerNow];
            
            // When Randomiza is 1, a random unlocked hero replaces the saved one.
            randomizado = PlayerPrefs.GetInt("Randomiza");
            if(randomizado == 1){
                Sortea();
                SlecPlayer = sorteo;
            }

    }

    /// <summary>
    /// Adds each hero whose PlayerPrefs key, named after the hero object, holds 1; with none, falls
    /// back to miPlayer[11], so the array then needs at least twelve entries. Range's upper bound
    /// is exclusive, so with three candidates RandomCoge is 0, 1 or 2.
    /// </summary>
    GameObject Sortea(){
        foreach(GameObject jugador in miPlayer){
            int miclave = PlayerPrefs.GetInt(jugador.name);
                if(miclave == 1){
                    locktienda.Add(jugador.gameObject);
                }
        }
        if(locktienda.Count == 0){
            locktienda.Add(miPlayer[11]);
        }
        RandomCoge = UnityEngine.Random.Range (0,locktienda.Count);
        sorteo = locktienda[RandomCoge];
        return sorteo;
    }

    public void SacaLg(){
        menulg.SetActive(true);
        MenuSett.enabled = false;
    }
    public void QuitaLg(){
        menulg.SetActive(false);
        MenuSett.enabled = true;
    }
    /// <summary>
    /// Switches the language, then reloads the Juego scene, which reruns Awake and Start.
    /// </summary>
    public void CmbLg(string Lang){
        Language.SwitchLanguage(Lang);
        SceneManager.LoadScene("Juego");
    }

    void Start() {

        	Logo.enabled = true;
            if(randomizado == 1){
                Sortea();
                SlecPlayer = sorteo;
                // The scene object is a fresh instance of the chosen prefab; the components below
                // are read from that instance, not from the prefab.
                SlecPlayer = Instantiate(sorteo);
            }else{
                SlecPlayer = Instantiate(miPlayer[PlayerNow]);
            }


            MueveLocos = SlecPlayer.GetComponent<ControlHero>();
            // Passes the hero's decorado value to the background builder.
            miDeco.queEscena = MueveLocos.decorado;
            
            miBoss = SlecPlayer.GetComponent<Transform>();
            // Falls back to this manager's own transform when none is found.
            if(miBoss == null) { miBoss = this.gameObject.transform; }
		
            // Movement stays off until NoUpdate or Continuendo turns it on.
            MueveLocos.enabled = false;
            // Estadeando(Menude) then runs the menu entry steps even though estado is already
            // Menude, because Estadeando does not compare against the current state.
            CambiaEstado(Estados.Menude);
            estado = Estados.Menude;
            Estadeando(estado);
            
            MenuSPj.enabled = false;
	}

    /// <summary>
    /// Only stores the new value; it raises no event and changes no UI, so callers that need those
    /// go through Estadeando.
    /// </summary>
    public static void CambiaEstado(Estados nestado) {
        if(estado == nestado) { return; }
        
        estado = nestado;
    }

    public static bool EsEstado(Estados nestado) {
        if(estado == nestado) { return true; }
        return false;
    }

    public static bool EsJugando {
        get { return EsEstado(Estados.Jugando); }
    }

    public static bool EsPausado {
        get { return EsEstado(Estados.EnPausa); }
    }

    public static bool EsMenu {
        get { return EsEstado(Estados.Menude); }
    }

    public void ActAvisoPj(bool oestado){
        bckgCompraPj.SetActive(oestado);
		txCompraPj.enabled = oestado;
    }
    public void ActAvisoSet(bool oestado){
        bckgAvisoSet.SetActive(oestado);
        txRestoSet.enabled = oestado;
    }

    public void Muerto(){
        MenuDead.SetActive(true); //PPAra el morir
    }

    /// <summary>
    /// Flashes, fades the logo to full opacity over 0.5 s, holds 0.8 s, fades it out over 1 s,
    /// waits one frame, then enables the play menu.
    /// </summary>
    private IEnumerator FadeOutLevelLabel() {
        Flash.SetActive(true);
        Logo.CrossFadeAlpha(1, 0.5f, false);
        yield return new WaitForSeconds(0.8f);
        Logo.CrossFadeAlpha(0, 1f, false); //Baja luego la opacidad
        yield return null;
        MenuPlay.enabled = true;
    }

    /// <summary>
    /// Entering a state updates estado, adjusts UI and gameplay components, then raises the
    /// matching event so listeners see the new state.
    /// </summary>
    public void Estadeando(Estados que){
        switch(que){
            case Estados.Menude:
				
                // Clears the Sigue flag on return to the menu.
                PlayerPrefs.SetInt("Sigue", 0);
                CambiaEstado(Estados.Menude);
                Logo.enabled = true;

                MenuDead.SetActive(false);
                TiraLocos.enabled = false;
                StartCoroutine(FadeOutLevelLabel());
                Manita.SetActive(true);

                if (Menude != null) Menude();

                break;
            case Estados.Jugando:
                CambiaEstado(Estados.Jugando);
                
                CarteExit.SetActive(false);
                
                MenuPlay.enabled = true;
                LogoOut.enabled = true;
                Manita.SetActive(false);
                CompraPj.SetActive(false);
		gmas.SetActive(false);
                CompraAm.SetActive(false);
                bSlot.SetActive(false);
                // Enables the spawner and hero movement together, so play begins once the menus
                // are hidden.
                TiraLocos.enabled = true;
                MueveLocos.enabled = true;
                
                Jugando();
                break;
            case Estados.Continuar:

                // Continuendo re-enters Jugando, so estado ends as Jugando and the Jugando event
                // fires before the Continuar event; estado is never set to Continuar.
                Continuendo();
                Continuar();
                break;
            case Estados.EnPausa:
                CambiaEstado(Estados.EnPausa);
                EnPausa();
                // Only hero movement stops; the spawner component stays enabled.
                MueveLocos.enabled = false;
                break;
            case Estados.Morir:

			MenuDead.SetActive(true);
                CambiaEstado(Estados.Morir);
                // Mandar runs before the Moris event, storing MasterCore.misPtos as the best score
                // and reporting it when signed in.
                miMAster.Mandar();
                Moris();
                MenuPlay.enabled = true;
		
		miOne.SendCosas();

                break;
            }
    }



    public void ComprasPJ(){
        bckgCompraPj.SetActive(false);
        txCompraPj.text = string.Empty;
        MenuSPj.enabled = true;
        MenuPlay.enabled = false;
        EligePj.SetActive(true);
        MenuSPj.enabled = true;

        gmas.SetActive(false);
        MenuWP.SetActive(false);
        BloqueCompr.SetActive(true);
        Todopj.SetActive(true);
        MainCamera.SetActive(false);
        BloqueWeapo.SetActive(false); 
        decompraS=true;
    }

    public void ComprasWP(){
        EligePj.SetActive(false);
        MenuPlay.enabled = false;
        MenuSPj.enabled = false;

        gmas.SetActive(false);
        MenuWP.SetActive(true);
        BloqueCompr.SetActive(false);
        Todopj.SetActive(false);
        BloqueWeapo.SetActive(true);
        MainCamera.SetActive(false);
    }

    /// <summary>
    /// Hides all these panels and the main camera, enabling nothing.
    /// </summary>
    public void SlotsWin(){
        EligePj.SetActive(false);
        MenuPlay.enabled = false;
        MenuSPj.enabled = false;

        gmas.SetActive(false);
        MenuWP.SetActive(false);
        BloqueCompr.SetActive(false);
        Todopj.SetActive(false);
        BloqueWeapo.SetActive(false);
        MainCamera.SetActive(false);
    }

    /// <summary>
    /// Clears decompraS and reloads Juego, which rebuilds the scene and returns to the menu through
    /// Start.
    /// </summary>
    public void aMain(){
        decompraS=false;
        SceneManager.LoadScene("Juego");
    }

    public void aSetting(){
        MenuSett.enabled = true;
        MenuDead.SetActive(false);
        MenuPlay.enabled = false;
        elRegal.SetActive(false);
    }
 
    public void NoUpdate() //Desde el Init Tienda y MAIN
    {
        // Resets the score before entering Jugando; partidas then counts the new game and is saved
        // at once.
        MasterCore.misPtos = 0;
        Flash.SetActive(false);
        TocaStart.SetActive(false);
        Manita.SetActive(false);
        miAudio.PlayOneShot(aPlay,0.6f);
        MueveLocos.enabled = true;
        ActivaParti.SetActive(false);
        Estadeando(Estados.Jugando);
        partidas++;
        PlayerPrefs.SetInt("Partidas", partidas);
    }

    public void Continuendo()
    {//Seguir
        miAudio.PlayOneShot(aPlay,0.6f);
        MueveLocos.enabled = true;
        MenuDead.SetActive(false);
        // Unlike NoUpdate, keeps the current score.
        Estadeando(Estados.Jugando);
        partidas++;
        PlayerPrefs.SetInt("Partidas", partidas);
    }
    public void Exit(){
        Application.Quit();
    }

    public void CancelExit(){
        CarteExit.SetActive(false);
    }

    /// <summary>
    /// Re-arms Escape handling 1.4 s after a press.
    /// </summary>
    private IEnumerator CambiMn() {
        yield return new WaitForSeconds(1.4f);
        usamenu = true;
    }
    
    void Update () {
          // Mirrors GameManager's estado text into the label every frame.
          logintx.text = GameManager.Instance.estado;
          if(Input.GetKeyDown(KeyCode.Escape) && usamenu){
                StartCoroutine(CambiMn());
                // The checks run in sequence; clearing usamenu in one branch stops a later branch
                // from undoing it in the same frame, e.g. pausing from Jugando would otherwise
                // resume at once in the EnPausa check.
                if(estado == GestorCosas.Estados.Menude && usamenu){
                    usamenu = false;
                    //Desplegando el aviso exit
                    CarteExit.SetActive(true);
                }
                if(estado == GestorCosas.Estados.Jugando && usamenu){ 
                    usamenu = false;
                    Estadeando(GestorCosas.Estados.EnPausa);
                }
                if(estado == GestorCosas.Estados.EnPausa && usamenu){
                    usamenu = false;
                    Estadeando(GestorCosas.Estados.Jugando);
                }
                // From the death state, Escape reloads the scene without clearing usamenu.
                if(estado == GestorCosas.Estados.Morir && usamenu){
                    SceneManager.LoadScene("Juego");
                }
          }
      }
}

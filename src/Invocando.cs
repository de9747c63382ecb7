/*
 * Drives enemy spawning for a run by loading a random level text file from Resources and turning
 * it into a list of "spawn" and "end" instructions. The first instruction runs when a level loads,
 * and later ones run on a two-second timer. Each spawn instruction either starts a timed wave
 * coroutine or spawns one pooled object, and it bumps the lejos counter. When lejos reaches 24 a
 * boss phase begins, shown by swapping the distance slider for a boss health slider. The score,
 * read each frame from MasterCore.misPtos, picks which level files are drawn from, while
 * GestorCosas events start, pause and stop spawning.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Invocando : PoolItem {
	public float elcontador = 2;
	public Transform supiz;
	public Transform supde;
	public Transform medio1;
	public Transform medio2;
	public Transform salida1;
	public Transform salida2;
	public Transform outsupIZ;
	public Transform outsupDe;
	public Transform centroTo;
	/// <summary>
	/// Shared across instances and not written here; the timed step only runs while it is at or
	/// below the current band's Difi threshold.
	/// </summary>
	public static int CantiDifi;
	/// <summary>
	/// Thresholds compared with CantiDifi for the low, middle and high score bands; Awake sets them
	/// to 1, 2, 4, or to 2, 4, 6 once the stored BestTop reaches 600.
	/// </summary>
	public int Difi1;
	public int Difi2;
	public int Difi3;
	private bool creando=false;
	public string[] locos;
	public string DogJet, DogVol;
	public string AviPorq;
	public string PorkyJett;
	public string Creep, Ghost;
	public string MiniBill;
	public string LegionB, LegionU;
	public GameObject TieFight;
	public GameObject TieFight2;
	public GameObject Bane;
	public GameObject HarleyQueen;
	public string HeliCreep;
	public string[] Boses;
	public string thisbos , Cubos;
	public GameObject pruebas;
	public Transform Donde;
	private int TipoAtaq;
	public GameObject DistSL;
	public GameObject JefeSL;
	public Slider Distancia;
	public Slider BossLife;
	/// <summary>
	/// Static boss health; Update resets it to 400 when a boss phase starts and ends the phase once
	/// it drops to 0 or below.
	/// </summary>
	public static int lifeJefe = 400;
	/// <summary>
	/// Counts spawn instructions since the last boss; Update starts a boss at 24, and the Distancia
	/// slider mirrors it.
	/// </summary>
	private int lejos=0;
	/// <summary>
	/// True from the start of Boseando until EndBoss clears it.
	/// </summary>
	private bool boseando=false;
	private int ranbos;
	public float RatInvoc;
	private float NextInvo;
	public Animation aniBoss;
	public Text infoani;
	public GestorDatos milogro;
	private int UpenX;
	private int scoremax;
	private int level;
	/// <summary>
	/// Index of the next line of mScript to execute; miClear resets it to 0.
	/// </summary>
	private int mScriptIp;

    public GameObject[] SpawnablePrefabs;
    public int limitnivel;
    public int baselimit;

    private int soyLv;
    private int RandomRepop;
    private bool UsadoPop;
    private Vector3 alini;
    /// <summary>
    /// Trimmed level lines, with the indices and weights of the lines that start with a colon kept
    /// in the two lists below.
    /// </summary>
    private List<string> mScript = new List<string>();
	private List<int> mScriptEntryPoints = new List<int>();
	private List<int> mScriptEntryPointProbWeight = new List<int>();
	/// <summary>
	/// Prefabs by name; ExecuteSpawn rejects any enemy name not found here.
	/// </summary>
	private Dictionary<string,GameObject> mPrefabDict = new Dictionary<string, GameObject>();
	private bool countdownRunning = true;


	private void Awake () {
		int onlytopus = PlayerPrefs.GetInt("BestTop");
		if (onlytopus < 600) {
			Difi1 = 1;
			Difi2 = 2;
			Difi3 = 4;
		} else {
			Difi1 = 2;
			Difi2 = 4;
			Difi3 = 6;
		}
	}

	private void OnEnable()
	{
		level = 1;
		limitnivel=6;
		baselimit=0;
		// CalculaDifi runs every 2 seconds after a 2-second delay until OnDisable cancels it.
		InvokeRepeating("CalculaDifi", 2f, 2f);
		aniBoss.Play ("Danger");
		infoani.text = Language.Get ("LV1");
		infoani.color = new Color32 (50, 255, 73, 255);

		GestorCosas.EnPausa+=enPausa;
		GestorCosas.Jugando+=CreandoCheck ;
		GestorCosas.Moris+=Muriendo;
		GestorCosas.Continuar+=Continuendo;
		// Starts from empty lists; the level itself is only loaded when the Jugando event reaches
		// CreandoCheck.
		miClear ();
	}
	/// <summary>
	/// Score bands pick which level files the next load draws from. Under 400 it uses Level0-5,
	/// 400 up to 800 uses Level6-9, and 800 and over uses Level8-13, since Random.Range excludes
	/// the upper int. The step runs before the limits change,
	/// so new limits only apply at the next level load.
	/// </summary>
	void CalculaDifi()
	{
		
		// The three score bands do not overlap, so at most one instruction runs per tick; e.g. a
		// score of 500 with CantiDifi 3 and Difi2 4 runs one step.
		if (creando && !boseando)
		{

			if (scoremax<400 && CantiDifi<=Difi1) {
				ExecuteNextInstruction ();
				limitnivel=6;
				baselimit=0;
			}
			if (scoremax>=400 && scoremax<800 && CantiDifi<=Difi2) {
				ExecuteNextInstruction ();
				limitnivel=10;
				baselimit=6;
			}
			if (scoremax>=800 && CantiDifi<=Difi3) {
				ExecuteNextInstruction ();
				limitnivel=14;
				baselimit=8;
			}
		}
	}

	private void miClear()
	{
		// Must run before PommeTodo reloads, because PommeTodo appends to these lists and
		// mScriptIp would keep pointing into the old level.
		mScript.Clear ();
		mScriptIp = 0;
		mScriptEntryPoints.Clear ();
		mScriptEntryPointProbWeight.Clear ();
		mPrefabDict.Clear ();
	}



	private void Continuendo()
	{
		if (boseando) {
			aniBoss.Play ("Danger");
			infoani.color = new Color (255, 0, 0);
		}
	}

	private void Muriendo()
	{
		// Stops the timed steps; running coroutines are stopped only outside a boss phase, so a
		// boss fight keeps Boseando, EndBoss and its waves going.
		creando = false;
		if (!boseando) {
			StopAllCoroutines ();
		}
	}

	private IEnumerator SacaCubo()
	{
		// Spawns Cubos after 2.3 s, then every 9 to 14 s, since the int Random.Range excludes 15;
		// each round starts a new copy, so the chain ends only through StopAllCoroutines.
		yield return new WaitForSeconds (2.3f);
		PoolManager.Spawn (Cubos);
		int ahora = Random.Range (9,15);
		yield return new WaitForSeconds (ahora);
		StartCoroutine (SacaCubo());
	}

	private IEnumerator EasyPork()
	{
		// Spawns 4 to 9 AviPorq at x from -6 to 5, 1.3 s apart, and stops early once a boss phase
		// begins.
		int howmeni=Random.Range(4,10);
		yield return new WaitForSeconds(0.3f);
		while (howmeni > 0 && !boseando) {
			UpenX = Random.Range (-6, 6);
			Vector3 newup = new Vector3(UpenX,5,46);
			PoolManager.Spawn (AviPorq, newup, this.transform.rotation);
			yield return new WaitForSeconds(1.3f);
			howmeni--;
			yield return null;
		}
	}

    IEnumerator Stcountdown(float tiempo)
    {
        // Loops while tiempo is 0 or more, so a tiempo of 3 waits four seconds (3, 2, 1, 0) before
        // enabling spawning.
        while (tiempo >= 0)
        {
            yield return new WaitForSeconds(1f);
            --tiempo;
        }
        creando = true;
    }

    void Start()
	{
		JefeSL.SetActive(false);
		DistSL.SetActive(true);
		lejos = 0;
		Distancia.value = -2;
	}

	private void enPausa()
	{
		creando = false;
		if (!boseando) {
			StopAllCoroutines ();
		}
	}
	private void CreandoCheck()
	{
		// Loads a level and runs its first instruction, then starts a cube chain; each Jugando
		// event starts another chain, and earlier chains end only through the StopAllCoroutines in
		// enPausa or Muriendo.
		PommeTodo ();
		StartCoroutine (SacaCubo());
	}

	private IEnumerator ResetCan()
	{
		// Every 12 s it re-enables spawning outside a boss phase, then restarts itself.
		yield return new WaitForSeconds (12f);
		if (!creando && !boseando) {
			creando = true;
		}
		StartCoroutine (ResetCan());
	}

	void Update()
	{
		scoremax = MasterCore.misPtos;
		// Boseando sets boseando before its first yield, so this starts a single boss coroutine.
		if (lejos >= 24 && !boseando) {
			lifeJefe = 400;
			StartCoroutine (Boseando());
		}
		Distancia.value = lejos;
		BossLife.value = lifeJefe;
		// EndBoss clears boseando before its first yield, so it starts once per defeated boss.
		if (lifeJefe <= 0 && boseando) {
			BossLife.value = 0;
			StartCoroutine(EndBoss ());
		}
	}

	IEnumerator EndBoss()
	{
		// Cleared first so Update stops retriggering and spawns can count toward the next boss.
		boseando = false;
        elcontador = elcontador - 0.5f;
        aniBoss.Play("Danger");
		infoani.text = Language.Get ("LV1END");
		infoani.color = new Color32 (50, 255, 73, 255);
		yield return new WaitForSeconds (3);
		aniBoss.Play("Danger");
		infoani.text = Language.Get ("LV2");
		infoani.color = new Color32 (50, 255, 73, 255);
		StartCoroutine (CreaDog());
		yield return new WaitForSeconds (3);
		StartCoroutine (CreaDog());
		// The body runs at least once and repeats only while boseando is true at its end; level
		// goes from 1 to 2 after the first boss, and reaching 3 calls milogro.CheckLogro(1).
		do {
			level++;
			if (level == 3) {
				milogro.CheckLogro (1);
			}
			BossLife.value = 0;
			JefeSL.SetActive(false);
			DistSL.SetActive(true);
			creando = true;
		} while (boseando == true);

	}

	IEnumerator Boseando(){
		// Warns after 6 s, then 3 s later picks a random entry of Boses, which must not be empty,
		// resets lejos, swaps the sliders and spawns the boss; the loop repeats only if boseando
		// was cleared during the waits.
		boseando = true;
		do {
			yield return new WaitForSeconds (6);
			aniBoss.Play ("Danger");
			infoani.color = new Color (255, 0, 0);
			infoani.text = Language.Get ("BOOSNE");
			yield return new WaitForSeconds (3);
			ranbos = Random.Range (0, Boses.Length);
			lejos = 0;
			JefeSL.SetActive(true);
			DistSL.SetActive(false);
			PoolManager.Spawn (Boses [ranbos]);
		} while (boseando == false);
	}

	IEnumerator OlaTie(){
		// Ten spawns alternating TieFight3 and TieFight4, 0.4 s apart.
		for (int i = 0; i < 5; i++) {
			PoolManager.Spawn ("TieFight3");
			yield return new WaitForSeconds (0.4f);
			PoolManager.Spawn ("TieFight4");
			yield return new WaitForSeconds (0.4f);
		}
	}
	IEnumerator Robotico(string cualrobo){
		// Ten spawns of the given pool name, 0.3 s apart.
		for (int i = 0; i < 5; i++) {
			PoolManager.Spawn (cualrobo);
			yield return new WaitForSeconds (0.3f);
			PoolManager.Spawn (cualrobo);
			yield return new WaitForSeconds (0.3f);
		}
	}
	IEnumerator CreaDog(){
		// Ten spawns alternating DogVol and DogJet, 0.3 s apart.
		for (int i = 0; i < 5; i++) {
			PoolManager.Spawn (DogVol);
			yield return new WaitForSeconds (0.3f);
			PoolManager.Spawn (DogJet);
			yield return new WaitForSeconds (0.3f);
		}
	}

	IEnumerator HarlyBane(){
		// Both start at supde, and BasicTransWait.Lanzar moves each one through its own middle
		// point to its own exit; the final wait delays nothing after it.
		GameObject oBane = PoolManager.Spawn (Bane,supde.position).gameObject;
		oBane.GetComponent<BasicTransWait> ().Lanzar (medio1,salida1);
		GameObject oHarly = PoolManager.Spawn (HarleyQueen,supde.position).gameObject;
		oHarly.GetComponent<BasicTransWait> ().Lanzar (medio2,salida2);
		yield return new WaitForSeconds (7.4f);
	}
	IEnumerator HarloBane(string cual){
		// Spawns by pool name at supde and routes the object through centroTo to salida1.
		GameObject oBane = PoolManager.Spawn (cual,supde.position).gameObject;
		oBane.GetComponent<BasicTransWait> ().Lanzar (centroTo,salida1);
		yield return new WaitForSeconds (0.6f);
	}
	IEnumerator CreHarl(){
		PoolManager.Spawn (HarleyQueen,supde.position);
		yield return new WaitForSeconds (2.4f);
	}
	IEnumerator CrearDos(){
		for (int i = 0; i < 5; i++) {
			PoolManager.Spawn (PorkyJett);
			yield return new WaitForSeconds (0.6f);
		}
	}
	IEnumerator Crear7(){
		// Same pattern as HarlyBane with the two TIE prefabs.
		GameObject oTie = PoolManager.Spawn (TieFight,supde.position).gameObject;
		oTie.GetComponent<BasicTransWait> ().Lanzar (medio1,salida1);
		GameObject oTi2 = PoolManager.Spawn (TieFight2,supde.position).gameObject;
		oTi2.GetComponent<BasicTransWait> ().Lanzar (medio2,salida2);
		yield return new WaitForSeconds (6.4f);
	}


	private void OnDisable()
	{
		// Stops the 2-second timer and removes the handlers OnEnable added, so enabling the object
		// again does not subscribe them twice.
		CancelInvoke("CalculaDifi");
		GestorCosas.Moris-=Muriendo;
		GestorCosas.EnPausa-=enPausa;
		GestorCosas.Jugando-=CreandoCheck;
		GestorCosas.Continuar-=Continuendo;
	}


	private void PommeTodo()
	{
		soyLv = UnityEngine.Random.Range (baselimit, limitnivel);

		TextAsset levelDataBlob = Resources.Load<TextAsset> ("Nivel/Level" + soyLv);
		// With no file, the lists keep whatever they held and no instruction runs.
		if (levelDataBlob == null)
		{
			Debug.LogError ("No tenemos datos para nivel "+soyLv);
			return;
		}
			
		// Carriage returns are removed so Windows line endings split the same way; blank lines and
		// lines starting with # are skipped, and kept lines are stored trimmed.
		string[] tokens = levelDataBlob.text.Replace ("\r", string.Empty).Split ('\n');
		int lineNumber = 0;
		foreach (string line in tokens) {
			lineNumber++;

			if (line.Trim ().Length <= 0) {
				continue;
			}
			if (line.Trim().StartsWith("#")) {
				continue;
			}

			mScript.Add (line.Trim ());
			// The check uses the untrimmed line, so only a colon in the first column marks an
			// entry point; e.g. ":30" records its index with weight 30, and a non-number after the
			// colon makes Convert.ToInt32 throw.
			if (line.StartsWith (":")) {
				mScriptEntryPoints.Add (mScript.Count - 1);
				mScriptEntryPointProbWeight.Add (System.Convert.ToInt32 (line.Substring (1)));
				continue;
			}
		}
		// Keyed by prefab name, so when names repeat the last one in SpawnablePrefabs wins; the
		// dictionary is refilled on every load.
		foreach (GameObject goPrefab in SpawnablePrefabs) {
			mPrefabDict [goPrefab.name] = goPrefab;
		}

		// Runs the first instruction at once; later ones come from CalculaDifi ticks.
		ExecuteNextInstruction ();

	}

	private void ExecuteNextInstruction()
	{
		// The pointer must stay below mScript.Count; e.g. "spawn combo1" gives the opcode spawn
		// and the argument combo1.
		string nextInstruction = mScript [mScriptIp++];
		string[] splitLine = nextInstruction.Split (new[] {' '}, 2);

		string opcode = (splitLine.Length > 0) ? splitLine [0].Trim () : string.Empty;
		string arg0 = (splitLine.Length > 1) ? splitLine [1].Trim () : string.Empty;

		if (opcode.Equals ("spawn")) {
			ExecuteSpawn (arg0);
		} else if (opcode.Equals ("end")) {
			StartCoroutine (Siguiente ());
		}
		else
		{
			Debug.LogError ("Invalid instruction: "+opcode);
		}
	}

	private IEnumerator Siguiente()
	{
		// Waits 1 s, then clears the lists and loads a fresh random level for the current band.
		yield return new WaitForSeconds (1);
		miClear ();
		PommeTodo ();
	}

	private IEnumerator CountDownme (float countdowndado)
	{
		print ("entro en tiempo" + countdowndado);
		Debug.Break();
		// Counts down by frame time until it reaches 0, which sets countdownRunning again and ends
		// the loop.
		float countdown = countdowndado;
		countdownRunning = false;
		while (!countdownRunning) {
			countdown -= Time.deltaTime;
			print (countdown);
			if (countdown <= 0) {
				countdownRunning = true;
				StopCoroutine ("CountDownme");
				print ("tiempo completo, siguiente");
			}
			yield return null;
		}
	}

	private void ExecuteSpawn(string arg)
	{
		creando = true; // por la cara
		string[] splitting = arg.Split (new[] { ' ' }, 2);
		string enemyName = splitting [0];
		// Counted before the name check, so unknown names also move toward the 24 that start a
		// boss.
		lejos++;
		// Combo entries also need a SpawnablePrefabs object of that name to pass this check.
		if (!mPrefabDict.ContainsKey (enemyName)) {
			Debug.LogError ("Nombre de enemigo no encontrado: "+enemyName);
			return;
		}

		// Listed names start wave coroutines, combos start several at once, and any other name
		// spawns one pooled object at Donde.
		switch (enemyName) {
		case "DogVol":
			StartCoroutine (CreaDog ());
			break;
		case "GHarley":
			StartCoroutine (HarloBane ("GHarley"));
			break;
		case "DogJet":
			StartCoroutine (CreaDog ());
			break;
		case "GBane":
			StartCoroutine (HarloBane ("GBane"));
			break;
		case "TieFight4":
			StartCoroutine (OlaTie ());
			break;
		case "Robot4":
			StartCoroutine (Robotico ("Robot4"));
			break;
		case "Robot3":
			StartCoroutine (Robotico ("Robot3"));
			break;
		case "TieFight3":
			StartCoroutine (OlaTie ());
			break;
		case "PorkyJett":
			StartCoroutine (CrearDos ());
			break;
		case "TieFight":
			StartCoroutine (Crear7 ());
			break;
		case "TieFight2":
			StartCoroutine (Crear7 ());
			break;
		case "JetPork":
			StartCoroutine (EasyPork ());
			break;
		case "combo1":
			StartCoroutine (HarloBane ("GHarley"));
			StartCoroutine (Crear7 ());
			break;
		case "combo2":
			StartCoroutine (HarloBane ("GBane"));
			StartCoroutine (Robotico ("Robot4"));
			break;
		case "combo4":
			StartCoroutine (HarloBane ("GBane"));
			StartCoroutine (CreaDog ());
			break;
		case "combo5":
			StartCoroutine (HarloBane ("GHarley"));
			StartCoroutine (Crear7 ());
			break;
		case "combo6":
			StartCoroutine (Crear7());
			StartCoroutine (Robotico ("Robot3"));
			break;
		case "combo7":
			StartCoroutine (Crear7());
			StartCoroutine (Robotico ("Robot4"));
			break;
		case "combo8":
			StartCoroutine (HarloBane ("GBane"));
			StartCoroutine (CreaDog ());
			StartCoroutine (Crear7 ());
			break;
		default:			
			PoolManager.Spawn (enemyName, Donde.position);
			break;
		}
	}

}

/*
 * Builds the "Juego" scene graph in code. Register hands Build to Engine under that name, and
 * Engine.LoadScene later runs Build while its building flag is set, so no Awake or OnEnable fires
 * until Build returns. Every object comes from Go, which records it in made; Prefab also flags it
 * as a template and records it in prefabs, which goes to the PoolManager at the end. Effect, Body,
 * Enemy and Rueda give each kind of prefab its shared parts before Build adds scripts and wires
 * them together. After that wiring, Fill gives every game script placeholders for public reference
 * fields still empty, and only then are the button-shown panels hidden, since nothing in Build
 * assigns those panel fields.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene "Juego", built in code as the engine would load it: the objects and references the
/// scripts read, blank placeholders for art and UI, and a prefab of each kind the scripts pool.
/// The play plane is y = 5; the hero stands at z = 0 and enemies come down from z = 40.
/// </summary>
public static class Juego
{
    /// <summary>
    /// Order matters: hero i becomes heroes[i], and that same array is handed to
    /// GestorCosas.miPlayer and GestorDead.ListShope, so an index means the same hero in all three.
    /// </summary>
    public static readonly string[] Heroes = {
        "Blocky", "Rookie", "EnderLol", "Goku", "Vegeta", "ThugLife", "OnePunch", "UanPunch", "Cthulhu", "DarthVader",
        "BobaFett", "Piloto", "Armero", "Heroe13", "Heroe14", "Heroe15", "Heroe16", "Heroe17", "Heroe18", "Heroe19",
        "Heroe20", "Heroe21", "Heroe22", "Heroe23", "Heroe24", "Heroe25", "Heroe26", "Heroe27" };
    /// <summary>
    /// Each name becomes a background prefab at the same index of escenario, the array CreaBack
    /// receives.
    /// </summary>
    public static readonly string[] Fondos = {
        "EsceBatm", "EsceBatmGrey", "EsceBatmRare", "EsceIron", "EsceIronGrey", "EsceIronNeo", "EsceJakku",
        "EsceJakkuGrey", "EsceJakkuRare", "EsceMario", "EsceMarioGrey", "EsceMarioOscu", "EsceMarioRare", "EsceMine",
        "EsceMineBrown", "EsceMineRare", "EsceStar", "EsceStarGrey", "EsceStarRed" };

    /// <summary>
    /// Every object Go creates, prefabs and their children included, so Fill can visit their
    /// scripts; it is replaced on each Build so a reload starts empty.
    /// </summary>
    static List<GameObject> made;
    /// <summary>
    /// Templates for PoolManager.prefabs; only Prefab adds to it.
    /// </summary>
    static List<GameObject> prefabs;

    /// <summary>
    /// Only stores the builder; nothing exists until Engine.LoadScene("Juego") runs Build.
    /// </summary>
    public static void Register() { Engine.RegisterScene("Juego", Build); }

    static void Build()
    {
        made = new List<GameObject>();
        prefabs = new List<GameObject>();
        // Created first but given its prefab array only at the end, once every Prefab call has
        // run.
        PoolManager pool = Go("PoolManager", 0, 0, 0).AddComponent<PoolManager>();

        GameObject cam = Go("SuperCam", 0, 30, 14);
        // The tag Unity's Camera.main looks up; ShareCam below carries no tag, so this stays the
        // main camera.
        cam.tag = "MainCamera";
        Camera mainCam = cam.AddComponent<Camera>();
        // Build runs under Engine's building flag, so turning the script off here only clears its
        // flag: LoadScene still calls its Awake but never its OnEnable.
        cam.AddComponent<ZmbaCam>().enabled = false;

        Transform endBala = Go("EndBala", 0, 5, 40).transform;
        endBala.tag = "EndBala";
        // Sits at the enemies' entry depth z = 40, its 40-wide box spanning the lane; the missile
        // reads it through theend.
        endBala.gameObject.AddComponent<BoxCollider>().size = new Vector3(40, 4, 1);
        // The collider goes on the script's own object because Engine delivers OnTriggerEnter to
        // the components of the object that owns the collider. This box at z = -7 and Disable's at
        // z = 46 lie just past both ends of the lane, from the hero at 0 to the entry at 40.
        Go("Desactivo", 0, 5, -7).AddComponent<Desactivo>().gameObject.AddComponent<BoxCollider>().size = new Vector3(60, 20, 4);
        Go("Disable", 0, 5, 46).AddComponent<Disable>().gameObject.AddComponent<BoxCollider>().size = new Vector3(80, 20, 4);
        Transform finBala = Go("FinBala", 0, 5, -10).transform;
        // Same x and y as each background's Lejano piece, which starts at z = 339.9 relative to
        // its background; only the depth differs, down to -400.
        Transform destino = Go("Destino", 86.2f, 10.3f, -400).transform;
        Go("Ciclo", 0, 0, 0).AddComponent<Cycle>();
        iTweenPath ruta = Go("Ruta1", 0, 0, 0).AddComponent<iTweenPath>();
        ruta.pathName = "Ruta1";
        // Every node lies on the y = 5 play plane; the route starts at the entry depth z = 40 and
        // ends at z = 45, past it. The path name must equal rutas.Ruta below.
        ruta.nodes = new List<Vector3> { new Vector3(-8, 5, 40), new Vector3(-4, 5, 20), new Vector3(4, 5, 12), new Vector3(8, 5, 25), new Vector3(0, 5, 45) };
        Creador creador = Go("Creador", 0, 5, 10).AddComponent<Creador>();
        creador.gameObject.AddComponent<MeshRenderer>();
        // Creador gets the prefab's name, not a reference; the effect and shot fields set as
        // strings below (impacto, colision, PosMuerte, miGema, Disparo, Cubos, pastisregal)
        // likewise equal names of prefabs made here.
        creador.Suelo1 = Prefab("Suelo", 0, 0, 0).name;

        // Shots, effects and pickups.
        Effect("Explosion"); Effect("Impacto"); Effect("Fogonazo");
        GameObject gema = Effect("Gema");
        gema.tag = "Gema";
        gema.AddComponent<BoxCollider>();
        GameObject cubo = Effect("Cubo");
        // Effect placed it at z = 0; moved to the entry depth, at its drift of 4 units a second it
        // reaches the hero's z = 0 after 10 seconds.
        cubo.transform.position = new Vector3(0, 5, 40);
        cubo.tag = "Obstacle";
        cubo.AddComponent<BoxCollider>().size = new Vector3(2, 1, 2);

        DisDiago disparo = Body(Prefab("Disparo", 0, 5, 0), "Disparo").AddComponent<DisDiago>();
        disparo.speed = 1500;
        disparo.impacto = "Impacto";
        Misiles misil = Body(Prefab("Misil", 0, 5, 0), "Misil").AddComponent<Misiles>();
        // Written through reflection, which reaches the field whether or not it is public; Fill
        // looks only at public fields.
        Set(misil, "theend", endBala);
        misil.colision = "Impacto";
        DispNorm balaNorm = Body(Prefab("BalaNorm", 0, 5, 0), "AtaEne").AddComponent<DispNorm>();
        balaNorm.speed = 600;
        balaNorm.impacto = "Impacto";
        GameObject bala360 = Body(Prefab("Bala360", 0, 5, 0), "AtaEne");
        bala360.AddComponent<Disp360>().speed = 8;
        Shooting balaAim = Body(Prefab("BalaAim", 0, 5, 0), "AtaEne").AddComponent<Shooting>();
        balaAim.end = finBala;
        // The aimed shot's end is FinBala at z = -10, behind the hero.
        balaAim.speed = 12;

        // Backgrounds: a scrolling tile with a looping far piece.
        GameObject[] escenario = new GameObject[Fondos.Length];
        for (int i = 0; i < Fondos.Length; i++)
        {
            GameObject fondo = escenario[i] = Prefab(Fondos[i], 0, 0, 0);
            fondo.tag = "Back";
            SpriteRenderer suelo = Go("Tile", 0, 0, 0, fondo.transform).AddComponent<SpriteRenderer>();
            suelo.size = new Vector3(20, 0, 30);
            BGScroller scroller = fondo.AddComponent<BGScroller>();
            scroller.ancho = suelo;
            // Matches the -4 z velocity that Effect gives pickups and effects.
            scroller.scrollSpeed = -4;
            // Go's coordinates are local, so Lejano starts 339.9 ahead of its own background's
            // origin.
            BackNew lejano = Go("Lejano", 86.2f, 10.3f, 339.9f, fondo.transform).AddComponent<BackNew>();
            lejano.Destino = destino;
            lejano.smoothing = 20;
        }

        // Heroes: index 2 is the first one given; each picks its background.
        GameObject[] heroes = new GameObject[Heroes.Length];
        for (int i = 0; i < Heroes.Length; i++)
        {
            GameObject hero = heroes[i] = Prefab(Heroes[i], 0, 5, 0);
            hero.tag = "Player";
            hero.AddComponent<BoxCollider>().size = new Vector3(1.5f, 1, 1.5f);
            ControlHero control = hero.AddComponent<ControlHero>();
            // With 28 heroes and 19 backgrounds the index wraps: hero 19 ("Heroe20") gets
            // background 0 and hero 27 gets 8.
            control.decorado = i % Fondos.Length;
            control.Armas = new[] { "Misil", "Misil", "Misil" };
            // Clones keep this off state, since Engine copies each behaviour's enabled flag when
            // cloning.
            control.enabled = false;
        }

        // Enemy routes and points.
        Transform[] posini = {
            Go("Pos0", -8, 5, 36).transform, Go("Pos1", 0, 5, 38).transform, Go("Pos2", 8, 5, 36).transform,
            Go("Pos3", -12, 5, 20).transform, Go("Pos4", 12, 5, 20).transform, Go("Pos5", 12, 5, 8).transform };
        Transform centro = Go("Centro", 0, 5, 18).transform;
        Transform salida = Go("Salida", -2, 5, -5).transform;
        Transform llegada = Go("Llegada", 0, 5, 20).transform;
        Transform[] puntosBoss = { Go("Boss0", -5, 5, 24).transform, Go("Boss1", 5, 5, 24).transform, Go("Boss2", 0, 5, 28).transform, Go("Boss3", 0, 5, 20).transform };

        // All enemies built through trans share the same entry points, centre and exit transforms;
        // pool clones keep pointing at these scene objects, because cloning remaps only references
        // into the copied hierarchy.
        Func<string, GameObject> trans = name =>
        {
            BasicTrans mover = Enemy(name).AddComponent<BasicTrans>();
            mover.posini = posini;
            mover.centro = centro;
            mover.Salida = salida;
            return mover.gameObject;
        };
        Action<GameObject, GameObject> stream = (enemy, bala) =>
        {
            AtaKLoco2 ataque = enemy.AddComponent<AtaKLoco2>();
            ataque.Atack1 = bala;
            ataque.RatioDisp = 1.5f;
            ataque.anguloY = 180;
        };
        Action<GameObject> fan = enemy =>
        {
            AtaKLoco1 ataque = enemy.AddComponent<AtaKLoco1>();
            ataque.Balas = new[] { balaNorm.gameObject };
            ataque.Disparo = "Fogonazo";
            ataque.RatioDisp = 2;
        };
        // Enemies made by wait carry a ring turret firing Bala360; special is true for the second
        // of each pair (GBane, TieFight2).
        Func<string, bool, GameObject> wait = (name, special) =>
        {
            GameObject enemy = Enemy(name);
            BasicTransWait mover = enemy.AddComponent<BasicTransWait>();
            mover.Special = special;
            mover.RatioDisp = 2;
            mover.miRueda = Rueda(enemy, bala360);
            return enemy;
        };

        GameObject creep = trans("Creep"); stream(creep, balaNorm.gameObject);
        GameObject ghost = trans("Ghost"); fan(ghost);
        GameObject legionU = trans("LegionU"); fan(legionU);
        GameObject legionB = trans("LegionB"); stream(legionB, balaAim.gameObject);
        GameObject porky = trans("PorkyJett"); fan(porky);
        GameObject dogVol = trans("DogVol"); stream(dogVol, balaNorm.gameObject);
        // DogJet and AviPorq get movement but no attack; Invocando reaches them, like DogVol and
        // PorkyJett, by name.
        trans("DogJet"); trans("AviPorq");
        GameObject robot3 = trans("Robot3"); stream(robot3, balaNorm.gameObject);
        GameObject robot4 = trans("Robot4"); stream(robot4, balaAim.gameObject);
        // Moved to x = -6 and 6 at the entry depth, the same spots as SupIz and SupDe below.
        GameObject tie3 = trans("TieFight3"); tie3.transform.position = new Vector3(-6, 5, 40);
        GameObject tie4 = trans("TieFight4"); tie4.transform.position = new Vector3(6, 5, 40);
        BasicRutas rutas = Enemy("MiniBill").AddComponent<BasicRutas>();
        rutas.Ruta = "Ruta1";
        rutas.tiempo = 8;
        Breathe breathe = Enemy("HeliCreep").AddComponent<Breathe>();
        breathe.Llegada = llegada;
        fan(breathe.gameObject);
        Go("Helice", 0, 1, 0, breathe.transform).AddComponent<RotateHelice>();
        GameObject harley = wait("GHarley", false), bane = wait("GBane", true);
        GameObject tie = wait("TieFight", false), tie2 = wait("TieFight2", true);

        string[] bosses = { "StarBoss", "UltronBoss", "CreeBoss" };
        foreach (string name in bosses)
        {
            // Enemy already added the box and BaseVida, so the lines below overwrite its defaults:
            // box 2×1×2 becomes 4×1×4, 3 lives become 60, 10 points become 100.
            GameObject boss = Enemy(name);
            boss.transform.position = new Vector3(0, 5, 45);
            boss.GetComponent<Collider>().size = new Vector3(4, 1, 4);
            BaseVida vida = boss.GetComponent<BaseVida>();
            vida.vidas = 60;
            vida.puntos = 100;
            vida.SoyBoss = vida.Agito = true;
            // Exactly one of the three flags is true for each name.
            vida.starbos = name == "StarBoss";
            vida.ultronn = name == "UltronBoss";
            vida.creebos = name == "CreeBoss";
            BasicBoss mover = boss.AddComponent<BasicBoss>();
            mover.Puntos = puntosBoss;
            mover.miAnim = boss.AddComponent<Animation>();
            mover.BossAnim = "BossIdle";
            mover.miRueda = Rueda(boss, bala360);
        }

        Invocando invoca = Go("Invocando", 0, 5, 40).AddComponent<Invocando>();
        // Off until a run starts, so its level banner and invokes begin with the run.
        invoca.enabled = false;
        invoca.supiz = Go("SupIz", -6, 5, 40).transform;
        invoca.supde = Go("SupDe", 6, 5, 40).transform;
        invoca.medio1 = Go("Medio1", -4, 5, 22).transform;
        invoca.medio2 = Go("Medio2", 4, 5, 22).transform;
        invoca.salida1 = Go("Salida1", -12, 5, -5).transform;
        invoca.salida2 = Go("Salida2", 12, 5, -5).transform;
        invoca.centroTo = Go("CentroTo", 0, 5, 20).transform;
        invoca.Donde = Go("Donde", 0, 5, 38).transform;
        invoca.DogJet = "DogJet"; invoca.DogVol = "DogVol"; invoca.AviPorq = "AviPorq"; invoca.PorkyJett = "PorkyJett";
        invoca.Cubos = "Cubo";
        // Bosses are reached by name through this array, not as prefab references.
        invoca.Boses = bosses;
        invoca.TieFight = tie; invoca.TieFight2 = tie2; invoca.Bane = bane; invoca.HarleyQueen = harley;
        invoca.SpawnablePrefabs = new[] { creep, ghost, legionU, legionB, porky, dogVol, robot3, robot4, tie3, tie, tie2,
            rutas.gameObject, breathe.gameObject, harley, bane };

        // Game managers.
        GameObject gestor = Go("GestorCosas", 0, 0, 0);
        GestorCosas cosas = gestor.AddComponent<GestorCosas>();
        BuyTiempo tiempo = gestor.AddComponent<BuyTiempo>();
        cosas.miPlayer = heroes;
        cosas.MainCamera = cam;
        // Thirty buttons whose objects are named "1" to "30", each with an Image and a child Text;
        // BotonDia[i] is the one named i + 1.
        tiempo.BotonDia = new Button[30];
        for (int i = 0; i < 30; i++)
        {
            GameObject dia = Go((i + 1).ToString(), 0, 0, 0, gestor.transform);
            dia.AddComponent<Image>();
            tiempo.BotonDia[i] = dia.AddComponent<Button>();
            Go("Texto", 0, 0, 0, dia.transform).AddComponent<Text>();
        }
        Go("MasterCore", 0, 0, 0).AddComponent<MasterCore>();
        Go("GestorDatos", 0, 0, 0).AddComponent<GestorDatos>();
        Go("ClaseAds", 0, 0, 0).AddComponent<ClaseAds>();
        Go("OneSigSt", 0, 0, 0).AddComponent<OneSigSt>();
        GameObject ajustes = Go("MenuSett", 0, 0, 0);
        cosas.MenuSett = ajustes.AddComponent<Canvas>();
        ajustes.AddComponent<AjustesMenu>();
        GameObject frames = Go("Frames", 0, 0, 0);
        frames.AddComponent<Text>();
        frames.AddComponent<Frames>();
        Go("CreaBack", 0, 0, 0).AddComponent<CreaBack>().escenario = escenario;

        GameObject menuWP = Go("MenuWP", 0, 0, 0);
        menuWP.AddComponent<DeslizArmas>();
        menuWP.SetActive(false);
        cosas.MenuWP = menuWP;

        GameObject todopj = Go("Todopj", 0, 5, -20);
        foreach (string name in new[] { "EnderLol", "Vegeta", "Cthulhu" })
        {
            GameObject nave = Go(name, 0, 0, 0, todopj.transform);
            nave.AddComponent<SkinnedMeshRenderer>();
            nave.AddComponent<Animation>();
            nave.AddComponent<RotateHelice>();
            ChgPiel piel = nave.AddComponent<ChgPiel>();
            piel.Abierto = new Material("Abierto");
            piel.Cerrado = new Material("Cerrado");
            // Only the Cthulhu ship is marked special.
            piel.special = name == "Cthulhu";
        }
        todopj.SetActive(false);
        cosas.Todopj = todopj;

        GameObject share = Go("ShareCam", 0, 30, 14);
        Camera shareCam = share.AddComponent<Camera>();
        // 64 by 64 with a 24-bit depth buffer, the same size Fill uses for RenderTexture fields.
        shareCam.targetTexture = new RenderTexture(64, 64, 24);
        share.SetActive(false);
        GameObject menuDead = Go("MenuDead", 0, 0, 0);
        GestorDead dead = menuDead.AddComponent<GestorDead>();
        dead.ListShope = heroes;
        dead.ShareCam = share;
        dead.mCam = shareCam;
        dead.MainCam = mainCam;
        dead.pastisregal = "Explosion";
        dead.Regalico = Go("Regalico", 0, 0, 0, menuDead.transform);
        dead.Regalico.AddComponent<Animation>();
        Go("PanelTx", 0, 0, 0, menuDead.transform).AddComponent<GestorTx>();
        menuDead.SetActive(false);
        cosas.MenuDead = menuDead;

        // Every Prefab call has run by now, and Fill only calls Go, so the array is complete.
        pool.prefabs = prefabs.ToArray();
        // Fill adds placeholder children to made while this runs, so the loop walks a copy;
        // scripts on those new children are not filled. Prefab scripts are filled too, so pool
        // clones inherit their placeholders.
        foreach (GameObject go in made.ToArray())
            foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
                Fill(script);
        // Panels that only a button shows start hidden, as in the scene file.
        foreach (GameObject panel in new[] { cosas.CarteExit, cosas.menulg, cosas.bckgCompraPj, cosas.bckgAvisoSet, dead.ElBaul,
            dead.bAbre, dead.bSal, dead.texBil, dead.Parits, dead.CamaRegal, dead.partismias, dead.bRegaloPack })
            panel.SetActive(false);
        // These components come from Fill, since Build sets none of them.
        cosas.MenuSett.enabled = cosas.txCompraPj.enabled = cosas.txRestoSet.enabled = false;
    }

    static GameObject Go(string name, float x, float y, float z, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        // SetParent keeps the world position, but localPosition is set right after, so x, y, z are
        // always relative to the parent, and world coordinates when there is none.
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, z);
        made.Add(go);
        return go;
    }

    static GameObject Prefab(string name, float x, float y, float z)
    {
        // The flag makes the root, and with it every child, inactive in the hierarchy: LoadScene
        // does not wake them and the frame loop skips them.
        GameObject go = Engine.Prefab(Go(name, x, y, z));
        prefabs.Add(go);
        return go;
    }

    /// <summary>A placeholder effect or pickup that drifts down with the scroll and goes once off screen.</summary>
    static GameObject Effect(string name)
    {
        GameObject go = Prefab(name, 0, 5, 0);
        go.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, -4);
        // DisableInvisible sits beside the renderer on Vista because Engine sends
        // OnBecameInvisible only to the renderer's own object.
        Go("Vista", 0, 0, 0, go.transform).AddComponent<MeshRenderer>().gameObject.AddComponent<DisableInvisible>();
        return go;
    }

    /// <summary>A shot: its own body, trigger box and renderer.</summary>
    static GameObject Body(GameObject go, string tag)
    {
        go.tag = tag;
        go.AddComponent<Rigidbody>();
        go.AddComponent<BoxCollider>().size = new Vector3(0.5f, 1, 1);
        go.AddComponent<MeshRenderer>();
        return go;
    }

    static GameObject Enemy(string name)
    {
        GameObject go = Prefab(name, 0, 5, 40);
        go.AddComponent<SkinnedMeshRenderer>();
        go.AddComponent<BoxCollider>().size = new Vector3(2, 1, 2);
        BaseVida vida = go.AddComponent<BaseVida>();
        vida.vidas = 3;
        vida.puntos = 10;
        // Defaults for every enemy; the boss loop overrides lives, points and box size.
        vida.myDifi = 1;
        vida.PosMuerte = "Explosion";
        vida.miGema = "Gema";
        return go;
    }

    /// <summary>The ring turret, on a child turned back towards the hero.</summary>
    static RuedaDisp Rueda(GameObject owner, GameObject bala)
    {
        Transform giro = Go("Giro", 0, 0, 0, owner.transform).transform;
        // The half turn on y points the turret's forward along -z, from the entry side back
        // towards the hero at z = 0.
        giro.localRotation = Quaternion.Euler(0, 180, 0);
        RuedaDisp rueda = Go("Rueda", 0, 0, 0, giro).AddComponent<RuedaDisp>();
        rueda.SuDisparo = bala;
        return rueda;
    }

    static void Set(object target, string field, object value)
    {
        // A name the type lacks makes GetField return null and this line throw.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    /// <summary>
    /// What the scene file would hold for the fields left empty above: the object's own component,
    /// else the scene's one of a game type, else a blank placeholder object under this one.
    /// </summary>
    static void Fill(MonoBehaviour script)
    {
        // Engine and UI components such as Camera, Button or Text are skipped; only scripts from
        // the assembly that holds GestorCosas are filled.
        if (script.GetType().Assembly != typeof(GestorCosas).Assembly) return;
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            object value = f.GetValue(script);
            // A value is kept unless it is null or a destroyed engine object, which
            // UnityEngine.Object's bool conversion reports as false.
            if (value != null && !(value is UnityEngine.Object o && !o)) continue;
            Type t = f.FieldType;
            if (t == typeof(GameObject)) value = Go(f.Name, 0, 0, 0, script.transform);
            else if (t == typeof(Transform)) value = Go(f.Name, 0, 0, 0, script.transform).transform;
            else if (typeof(Component).IsAssignableFrom(t))
                value = script.gameObject.GetComponent(t) ?? (t.Assembly == typeof(GestorCosas).Assembly ? Engine.Find(t)
                    : Go(f.Name, 0, 0, 0, script.transform).AddComponent(t));
            else if (t == typeof(Material)) value = new Material(f.Name);
            else if (t == typeof(AudioClip) || t == typeof(Sprite)) value = Activator.CreateInstance(t);
            else if (t == typeof(RenderTexture)) value = new RenderTexture(64, 64, 24);
            else if (t == typeof(Texture2D)) value = new Texture2D(1, 1);
            // Fields of other types, such as strings, numbers and arrays, are never touched.
            if (value != null) f.SetValue(script, value);
        }
    }
}

/*
 * Plays the shooter scene to check wave progress, enemy damage and scoring, the movers' routes,
 * boss effects and background looping. Derriba damages every tagged enemy and Distancia reads the
 * wave slider. Reanuda uses reflection to count the waiting ships subscribed to GestorCosas'
 * private static Jugando event. Private fields such as mivida, meParo and largeAndSlow are read
 * with Field.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Escena;

/// <summary>Waves, enemies, their movers and shots, and the clean-up volumes.</summary>
public class OleadasTests
{
    /// <summary>The player shoots down every enemy on screen (bosses aside).</summary>
    static void Derriba()
    {
        // The ?. operator skips objects tagged Enemigo that have no BaseVida.
        foreach (GameObject enemigo in GameObject.FindGameObjectsWithTag("Enemigo")) enemigo.GetComponent<BaseVida>()?.TakeDamage(100);
    }

    /// <summary>
    /// This is the wave progress slider, which advances as spawn instructions are carried out.
    /// </summary>
    static float Distancia() { return Get<Invocando>().Distancia.value; }

    /// <summary>Pauses and resumes the play; gives how many of the resume's handlers are waiting ships'.</summary>
    static int Reanuda()
    {
        Get<GestorCosas>().Estadeando(GestorCosas.Estados.EnPausa);
        Get<GestorCosas>().Estadeando(GestorCosas.Estados.Jugando);
        // Two equal counts in a row mean that a pause and resume cycle adds no further
        // BasicTransWait subscriptions.
        return ((System.Delegate)typeof(GestorCosas).GetField("Jugando", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null)).GetInvocationList().Count(d => d.Target is BasicTransWait);
    }

    [Fact]
    public void WavesBringTheBossAfter24SpawnsAndItsDefeatTheNextLevel()
    {
        Jugar(("BestTop", 600));
        // With the hero's collider off, enemy fire cannot end the run. Each simulated second
        // Derriba clears the field, for at most 120 seconds, until a boss appears.
        Heroe.GetComponent<Collider>().enabled = false;
        Invocando invoca = Get<Invocando>();
        for (int nivel = 1; nivel <= 2; nivel++)
        {
            for (int s = 0; s < 120 && Object.FindObjectOfType<BasicBoss>() == null; s++) { Run(1); Derriba(); }
            Assert.Equal("Boss approaching!", invoca.infoani.text);
            Assert.True(invoca.JefeSL.activeSelf);
            // Killing the boss shows Level complete! after half a second, then Next level three
            // seconds later, and hides JefeSL three seconds after that. The two loops show the
            // cycle repeats and leave ThugLife set.
            Object.FindObjectOfType<BasicBoss>().GetComponent<BaseVida>().TakeDamage(100);
            Run(0.5f);
            Assert.Equal("Level complete!", invoca.infoani.text);
            Run(3);
            Assert.Equal("Next level", invoca.infoani.text);
            Run(3);
            Assert.False(invoca.JefeSL.activeSelf);
        }
        Assert.Equal(1, PlayerPrefs.GetInt("ThugLife"));
        SinErrores();
    }

    [Theory]
    [InlineData(400)]
    [InlineData(800)]
    public void ScoresAtTheBandEdgesStillRunInstructions(int puntos)
    {
        Jugar();
        Heroe.GetComponent<Collider>().enabled = false;
        float antes = Distancia();
        // misPtos is forced to a band edge, 400 or 800, every second, and the slider must still
        // gain at least 3 over ten seconds.
        for (int s = 0; s < 10; s++) { MasterCore.misPtos = puntos; Run(1); Derriba(); }
        Assert.True(Distancia() >= antes + 3);
    }

    [Theory]
    [InlineData(599, 1, 2, 4)]
    [InlineData(600, 2, 4, 6)]
    public void BestTopChoosesTheCaps(int bestTop, int difi1, int difi2, int difi3)
    {
        // The caps change between BestTop 599 and 600: 599 gives 1, 2, 4 and 600 gives 2, 4, 6.
        Cargar(("BestTop", bestTop));
        Invocando invoca = Get<Invocando>();
        Assert.Equal(new[] { difi1, difi2, difi3 }, new[] { invoca.Difi1, invoca.Difi2, invoca.Difi3 });
    }

    [Fact]
    public void AnUnknownEnemyIsLoggedAndSkipped()
    {
        Cargar();
        // With no prefabs, every spawn name is unknown, so it is logged and nothing spawns, yet
        // the slider still reaches 1.
        Get<Invocando>().SpawnablePrefabs = new GameObject[0];
        Get<GestorCosas>().NoUpdate();
        Run(3);
        Assert.True(Logged("Nombre de enemigo no encontrado"));
        Assert.Null(Object.FindObjectOfType<BaseVida>());
        Assert.Equal(1, Distancia());
    }

    [Fact]
    public void ShotsHurtAndKillEnemies()
    {
        Cargar();
        BaseVida vida = Spawn("Creep", 0, 40).GetComponent<BaseVida>();
        // A Disparo on the creep's spot hits it on the next frame, leaving 2 in mivida and showing
        // the recibo material until 0.1 seconds pass.
        Spawn("Disparo", vida.transform.position.x, vida.transform.position.z);
        Engine.Frame();
        Assert.Equal(2, Field<int>(vida, "mivida"));
        Assert.Same(vida.recibo, vida.suMesh.material);
        Run(0.1f);
        Assert.Same(vida.normal, vida.suMesh.material);
        // A Misil kills the creep: it is deactivated, 10 points are scored and an Explosion
        // appears.
        Spawn("Misil", vida.transform.position.x, vida.transform.position.z);
        Engine.Frame();
        Assert.False(vida.gameObject.activeSelf);
        Assert.Equal(10, MasterCore.misPtos);
        Assert.NotNull(GameObject.Find("Explosion"));

        Transform helicoptero = Spawn("HeliCreep", 0, 40);
        // Two missiles in one frame bring a HeliCreep down and add another 10 points.
        Spawn("Misil", 0, 40);
        Spawn("Misil", 0, 40);
        Engine.Frame();
        Assert.False(helicoptero.gameObject.activeSelf);
        Assert.Equal(20, MasterCore.misPtos);
        SinErrores();
    }

    [Fact]
    public void BossesPublishTheirLifeShakeTheCameraAndGiveAchievements()
    {
        Cargar(("GuardaPrimer", 1), ("PlayerActual", 4));
        // One point of damage drops lifeJefe to 59 and starts the ZmbaCam shake.
        BaseVida boss = PoolManager.Spawn("UltronBoss").GetComponent<BaseVida>();
        Engine.Frame();
        boss.TakeDamage(1);
        Assert.Equal(59, Invocando.lifeJefe);
        Assert.True(Get<ZmbaCam>().enabled);
        // Killing the boss sets Vegeta. After 2.1 seconds the shake stops and the camera is back
        // at (0, 30, 14).
        boss.TakeDamage(100);
        Assert.Equal(1, PlayerPrefs.GetInt("Vegeta"));
        Run(2.1f);
        Assert.False(Get<ZmbaCam>().enabled);
        Cerca(new Vector3(0, 30, 14), Get<ZmbaCam>().transform.position);
    }

    [Fact]
    public void MoversTakeTheirRoutes()
    {
        Cargar();
        Invocando invoca = Get<Invocando>();
        Transform trans = Spawn("Creep", 0, 40);
        Vector3 inicio = trans.position;
        Run(3);
        Assert.NotEqual(inicio, trans.position);

        Transform espera = Spawn("GBane", 6, 40);
        // Lanzar sends the GBane to medio1, where it sits within three seconds with a Disp360
        // active. Ten seconds later it has moved past medio1.
        espera.GetComponent<BasicTransWait>().Lanzar(invoca.medio1, invoca.salida1);
        Run(3);
        Assert.True(Vector3.Distance(espera.position, invoca.medio1.position) <= 0.15f);
        Assert.NotNull(Object.FindObjectOfType<Disp360>());
        Run(10);
        Assert.True(espera.position.z < invoca.medio1.position.z - 1);
        Assert.Equal(Reanuda(), Reanuda());

        // MiniBill leaves (-8, 5, 40) along its route. Pausar freezes it in place, and after
        // NoPausar it moves below z 40 within 14 seconds.
        Transform ruta = Spawn("MiniBill", 0, 40);
        Run(1);
        Vector3 enRuta = ruta.position;
        Assert.NotEqual(new Vector3(-8, 5, 40), enRuta);
        Get<MasterCore>().Pausar();
        Run(1);
        Assert.Equal(enRuta, ruta.position);
        Get<MasterCore>().NoPausar();
        Run(14);
        Assert.True(ruta.position.z < 40);

        // A StarBoss settles on one of its Puntos. The HeliCreep comes within 1.3 of (0, 5, 20)
        // while its first child turns.
        Transform boss = PoolManager.Spawn("StarBoss");
        Transform respira = Spawn("HeliCreep", 0, 40);
        Quaternion helice = respira.GetChild(0).rotation;
        Run(5);
        BasicBoss basic = boss.GetComponent<BasicBoss>();
        Assert.Contains(basic.Puntos, p => Vector3.Distance(p.position, boss.position) <= 0.15f);
        Assert.True(Vector3.Distance(respira.position, new Vector3(0, 5, 20)) <= 1.3f);
        Assert.NotEqual(helice, respira.GetChild(0).rotation);
    }

    [Fact]
    public void AShipLeavingFromTheCentreLeavesTheSpawnPointsWhereTheyAre()
    {
        Cargar();
        BasicTrans parada = Spawn("Creep", 0, 40).GetComponent<BasicTrans>();
        // Creeps are respawned, each old one deactivated, until one has meParo set. Its posini
        // points must stay where they are while it leaves.
        while (!Field<bool>(parada, "meParo")) { parada.gameObject.SetActive(false); parada = Spawn("Creep", 0, 40).GetComponent<BasicTrans>(); }
        Vector3[] puntos = parada.posini.Select(p => p.position).ToArray();
        Run(14);
        Assert.Equal(puntos, parada.posini.Select(p => p.position).ToArray());
    }

    [Fact]
    public void DecorLoopsWrapsTogglesAndLaysFloor()
    {
        Cargar();
        Cycle ciclo = Get<Cycle>();
        Tecla(KeyCode.A);
        Assert.False(Field<bool>(ciclo, "largeAndSlow"));
        GameObject fondo = GameObject.FindGameObjectsWithTag("Back")[0];
        Vector3 inicio = fondo.transform.position;
        Run(20);
        float desplazado = inicio.z - fondo.transform.position.z;
        // Over 20 seconds, the Back object drifts between 0 and 30 units toward lower z.
        Assert.InRange(desplazado, 0f, 30f);
        Transform lejano = fondo.transform.GetChild(1);
        // Child 1, placed at z -159.4, wraps in one frame to 339.9, a jump of 499.3 units.
        lejano.position = new Vector3(86.2f, 10.3f, -159.4f);
        Engine.Frame();
        Assert.Equal(339.9f, lejano.position.z, 1);
        Assert.NotNull(GameObject.Find("Suelo"));
    }
}

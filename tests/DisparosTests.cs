/*
 * Exercises enemy fire, player shots, missiles, clean-up volumes, the hero and the pools. Each
 * test reloads the scene through Cargar, or through Jugar, which also starts a run. It then places
 * pooled objects with Spawn, always at height 5, and advances time with Run or with single
 * Engine.Frame calls. Results are judged only by positions, yaw angles, velocities, log lines and
 * whether objects are still active. Because Cargar reseeds the random generator and resets static
 * state, each test starts the same way every time.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Escena;

/// <summary>Enemy fire, shots, the clean-up volumes, the hero and the pools.</summary>
public class DisparosTests
{
    /// <summary>
    /// Rounds each yaw to whole degrees and sorts the list, so the order of FindGameObjectsWithTag
    /// does not matter; a three-bullet fan aimed down -Z reads 175, 180, 185.
    /// </summary>
    static float[] Giros(string tag)
    {
        return GameObject.FindGameObjectsWithTag(tag).Select(b => Mathf.Round(b.transform.eulerAngles.y)).OrderBy(y => y).ToArray();
    }

    [Fact]
    public void FanAndStreamShooters()
    {
        Cargar();
        Spawn("Ghost", 0, 40);
        Run(4);
        Assert.Equal(new float[] { 175, 180, 185 }, Giros("AtaEne"));
        Assert.NotNull(GameObject.Find("Fogonazo"));
        // Reloading clears the Ghost's bullets, so the second check counts only what the Creep
        // fired: two bullets, both at yaw 180.
        Cargar();
        Spawn("Creep", 0, 40);
        Run(4);
        Assert.Equal(new float[] { 180, 180 }, Giros("AtaEne"));
    }

    [Fact]
    public void TheRingSpreadsItsBulletsOverItsArcEachItsOwnWay()
    {
        Cargar();
        RuedaDisp rueda = PoolManager.Spawn("CreeBoss").GetComponentInChildren<RuedaDisp>();
        rueda.LanzaRueda();
        // Turning each direction by the inverse of the parent's rotation puts it in the boss's own
        // frame, so Atan2(x, z) is the angle from the boss's forward. Rounded to hundredths, the
        // five bullets read -22.5, -11.25, 0, 11.25 and 22.5 degrees.
        Quaternion base_ = Quaternion.Inverse(rueda.transform.parent.rotation);
        float[] angulos = GameObject.FindGameObjectsWithTag("AtaEne")
            .Select(b => { Vector3 d = base_ * b.GetComponent<Disp360>().direction; return Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg; })
            .OrderBy(a => a).ToArray();
        Assert.Equal(new[] { -22.5f, -11.25f, 0f, 11.25f, 22.5f }, angulos.Select(a => Mathf.Round(a * 100) / 100));
    }

    [Fact]
    public void ShotsMoveStopOnPauseAndLeaveOffScreen()
    {
        Cargar();
        Disp360 quieta = Spawn("Bala360", 0, 20).GetComponent<Disp360>();
        // quieta is never given Init, while lanzada is sent along +X from x = 0. After 0.5 s
        // lanzada must be at x = 4 to one decimal place, which is 8 units per second. At that
        // speed it is past x = 12 a second later, when it is expected to be inactive.
        Disp360 lanzada = Spawn("Bala360", 0, 20).GetComponent<Disp360>();
        lanzada.Init(Vector3.right);
        // A BalaNorm facing +X (yaw 90) from x = 8 must be gone within half a second.
        Transform norm = PoolManager.Spawn("BalaNorm", new Vector3(8, 5, 20), Quaternion.Euler(0, 90, 0));
        Run(0.5f);
        Assert.False(quieta.gameObject.activeSelf);
        Assert.Equal(4f, lanzada.transform.position.x, 1);
        Assert.False(norm.gameObject.activeSelf);
        Run(1);
        Assert.False(lanzada.gameObject.activeSelf);

        // Jugar reloads the scene and starts a run, so a hero exists for BalaAim to aim at.
        Jugar();
        Rigidbody apunta = Spawn("BalaAim", 6, 20).GetComponent<Rigidbody>();
        // The expected velocity is the unit vector from the spawn point (6, 5, 20) to the hero,
        // scaled to length 12.
        Cerca((Heroe.transform.position - new Vector3(6, 5, 20)).normalized * 12, apunta.velocity);
        // Yaw 180 faces -Z, so a straight bullet is expected to move at (0, 0, -10).
        Rigidbody recta = PoolManager.Spawn("BalaNorm", new Vector3(3, 5, 20), Quaternion.Euler(0, 180, 0)).GetComponent<Rigidbody>();
        Cerca(new Vector3(0, 0, -10), recta.velocity);
        // Pausar must zero both velocities, and after NoPausar and 4.1 s the straight bullet must
        // be moving at -10 again.
        Get<MasterCore>().Pausar();
        Cerca(Vector3.zero, recta.velocity);
        Cerca(Vector3.zero, apunta.velocity);
        Get<MasterCore>().NoPausar();
        Run(4.1f);
        Cerca(new Vector3(0, 0, -10), recta.velocity);
    }

    [Fact]
    public void MissilesHomeOnTheNearestEnemyAndEndOnContact()
    {
        Cargar();
        Transform lejos = Spawn("Creep", 0, 40), cerca = Spawn("Ghost", 0, 40);
        lejos.position = new Vector3(-8, 5, 28);
        cerca.position = new Vector3(3, 5, 12);
        // One frame runs with the enemies in their moved places before the missile appears at the
        // origin. cerca is about 12.4 units from the missile and lejos about 29.1, so only cerca
        // may be hit.
        Engine.Frame();
        Transform misil = Spawn("Misil", 0, 0);
        Run(1.5f);
        Assert.False(misil.gameObject.activeSelf);
        Assert.False(cerca.gameObject.activeSelf);
        Assert.True(lejos.gameObject.activeSelf);
    }

    [Fact]
    public void AMissileWithNoEnemyEndsAtTheEndAndOneFarUpStillHomes()
    {
        Cargar();
        // solo is spawned while no enemy exists. arriba starts 8 units along Z from the enemy at
        // (10, 5, 30), and both missiles and the enemy must be gone after 1.5 s with no error
        // logged.
        Transform solo = Spawn("Misil", 0, 0);
        Transform enemigo = Spawn("Creep", 0, 40);
        enemigo.position = new Vector3(10, 5, 30);
        Engine.Frame();
        Transform arriba = Spawn("Misil", 10, 22);
        Run(1.5f);
        Assert.False(solo.gameObject.activeSelf);
        Assert.False(arriba.gameObject.activeSelf);
        Assert.False(enemigo.gameObject.activeSelf);
        SinErrores();
    }

    [Fact]
    public void CleanUpVolumesDeactivateTheirTags()
    {
        Cargar();
        Transform disparo = Spawn("Disparo", 0, -7), bala = Spawn("BalaNorm", 4, -7), gema = Spawn("Gema", 8, -7);
        Transform enemigo = Spawn("Creep", 0, 40);
        // The retagged Creep is expected to be removed under the tag Enemigo, like the shot and
        // the bullet at z = -7. The gem at the same depth must stay.
        enemigo.tag = "Enemigo";
        enemigo.position = new Vector3(-4, 5, -7);
        Transform misil = Spawn("Misil", 0, 0);
        Engine.Frame();
        // Moving the missile to z = 46 after one frame is enough for it to be deactivated on the
        // next frame.
        misil.position = new Vector3(0, 5, 46);
        Engine.Frame();
        Assert.False(disparo.gameObject.activeSelf);
        Assert.False(bala.gameObject.activeSelf);
        Assert.False(enemigo.gameObject.activeSelf);
        Assert.False(misil.gameObject.activeSelf);
        Assert.True(gema.gameObject.activeSelf);

        // A gem spawned at z = 5 must be gone after 3 s. One at z = -20 must still be active.
        Transform vista = Spawn("Gema", 0, 5), nunca = Spawn("Gema", 0, -20);
        Run(3);
        Assert.False(vista.gameObject.activeSelf);
        Assert.True(nunca.gameObject.activeSelf);
    }

    [Fact]
    public void TheHeroMovesFiresPicksGemsAndDies()
    {
        Jugar(("TipoControl", 0));
        // With TipoControl 0, a touch held at this screen point for one second must leave the hero
        // at (5, 5, 5), firing Disparo shots but no missiles.
        Input.Hold(810, 480);
        Run(1);
        Cerca(new Vector3(5, 5, 5), Heroe.transform.position);
        Assert.NotNull(GameObject.Find("Disparo"));
        Assert.Null(GameObject.Find("Misil"));
        Transform gema = Spawn("Gema", 5, 5);
        Engine.Frame();
        Assert.Equal(1, MasterCore.misDiam);
        Assert.False(gema.gameObject.activeSelf);
        // A BalaNorm at the hero's position is enough, within one frame, to set the Morir state,
        // show MenuDead and turn off ControlHero.
        Spawn("BalaNorm", 5, 5);
        Engine.Frame();
        Assert.Equal(GestorCosas.Estados.Morir, GestorCosas.estado);
        Assert.True(Get<GestorCosas>().MenuDead.activeSelf);
        Assert.False(Heroe.GetComponent<ControlHero>().enabled);
    }

    [Fact]
    public void RelativeControlFollowsTheDragAndARentedWeaponFires()
    {
        // The prefs select control type 1 and weapon 1, with TimerAmar1 set one hour ahead as a
        // DateTime.ToBinary string.
        Jugar(("TipoControl", 1), ("WeaponActual", 1), ("Tipo1", 1), ("TimerAmar1", System.DateTime.Now.AddHours(1).ToBinary().ToString()));
        Input.Hold(540, 480);
        Engine.Frame();
        // Dragging the held touch 108 pixels along x must move the hero exactly 2 units in x and
        // leave z at 0.
        Input.Hold(648, 480);
        Engine.Frame();
        Assert.Equal(2f, Heroe.transform.position.x, 3);
        Assert.Equal(0f, Heroe.transform.position.z, 3);
        Run(0.5f);
        Assert.NotNull(GameObject.Find("Misil"));
    }

    [Fact]
    public void PoolsReuseTheirCopiesAndLogUnknownNames()
    {
        Cargar();
        Transform primero = PoolManager.Spawn("Cubo");
        // Spawn with no position must place the copy at (0, 5, 40). A copy deactivated afterwards
        // is handed out again by the next Spawn, but a second Spawn while it is active must give a
        // different copy.
        Assert.Equal(new Vector3(0, 5, 40), primero.position);
        primero.gameObject.SetActive(false);
        Assert.Same(primero, Spawn("Cubo", 2, 30));
        Assert.True(primero.gameObject.activeSelf);
        Assert.NotSame(primero, Spawn("Cubo", 2, 30));
        // An unknown pool name must return null and log a line containing that name.
        Assert.Null(PoolManager.Spawn("Nada"));
        Assert.True(Logged("Nada"));
    }
}

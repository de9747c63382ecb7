/*
 * Exercises the menu scene: Cargar loads it with the given PlayerPrefs keys, Get finds the live
 * component, and Run advances simulated seconds. Each test then checks the saved prefs and the
 * visible UI. Timers are stored as DateTime.ToBinary strings, which Dentro writes and Falta reads
 * back. Anything that reloads the scene replaces its components, so tests call Get again
 * afterwards.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
using Xunit;
using static Escena;

/// <summary>Weapon rental, calendar and gift timer, settings, language, sign-in, shop panels, skins, FPS.</summary>
public class MenusTests
{
    /// <summary>
    /// A negative count gives a moment already past, so Dentro(-1) is one second ago and reads as
    /// an expired timer.
    /// </summary>
    static string Dentro(double segundos) { return DateTime.Now.AddSeconds(segundos).ToBinary().ToString(); }
    /// <summary>
    /// Gives the seconds still to wait on a stored timer, which turn negative once its moment has
    /// passed.
    /// </summary>
    static double Falta(string clave) { return (DateTime.FromBinary(long.Parse(PlayerPrefs.GetString(clave))) - DateTime.Now).TotalSeconds; }
    /// <summary>
    /// The tenth of a second lets the reloaded scene start and re-read its timers before the next
    /// assertion.
    /// </summary>
    static void Recarga() { Get<GestorCosas>().aMain(); Run(0.1f); }

    [Fact]
    public void ARentedWeaponLasts24Hours()
    {
        // EligeWP rents weapon 3 for 86400 seconds, one day, and the 60-second band absorbs the
        // time between the write and the read.
        Cargar(("WeaponActual", 3));
        Get<DeslizArmas>().EligeWP();
        Assert.Equal(1, PlayerPrefs.GetInt("Tipo3"));
        Assert.InRange(Falta("TimerAmar3"), 86340, 86400);
        Recarga();
        Assert.Equal(1, PlayerPrefs.GetInt("Tipo3"));
        // Expiry is checked on load, so a timer one second past clears Tipo3 at the next reload.
        PlayerPrefs.SetString("TimerAmar3", Dentro(-1));
        Recarga();
        Assert.Equal(0, PlayerPrefs.GetInt("Tipo3"));
    }

    [Fact]
    public void DayButtonsShowTheCurrentDay()
    {
        Cargar(("activado", 3));
        Button[] dias = Get<BuyTiempo>().BotonDia;
        // With activado at 3, index 2 is today and is enabled and white. Earlier days lose their
        // image and text, and later ones stay disabled and grey.
        Assert.True(dias[2].enabled);
        Assert.Equal(Color.white, dias[2].GetComponent<Image>().color);
        Assert.False(dias[1].GetComponent<Image>().enabled);
        Assert.Equal("", dias[1].GetComponentInChildren<Text>().text);
        Assert.False(dias[3].enabled);
        Assert.Equal(Color.grey, dias[3].GetComponent<Image>().color);
    }

    [Theory]
    [InlineData(1, true)]
    [InlineData(31, false)]
    public void TheDailyMenuComesOnTheMenuUntilDay31(int dia, bool sale)
    {
        // An expired TimeDia makes the daily menu due, but at day 31 it stays shut.
        Cargar(("activado", dia), ("TimeDia", Dentro(-1)));
        BuyTiempo tiempo = Get<BuyTiempo>();
        Run(6);
        Assert.Equal(sale, tiempo.MenuDia.activeSelf);
        if (!sale) return;
        Assert.False(tiempo.menuPly.activeSelf);
        // SumaDia moves activado from 1 to 2 and re-arms TimeDia a day ahead. A second later
        // menuPly replaces the daily menu.
        tiempo.SumaDia();
        Assert.Equal(2, PlayerPrefs.GetInt("activado"));
        Assert.InRange(Falta("TimeDia"), 86340, 86400);
        Run(1);
        Assert.False(tiempo.MenuDia.activeSelf);
        Assert.True(tiempo.menuPly.activeSelf);
    }

    [Theory]
    [InlineData(0, 120)]
    [InlineData(1, 300)]
    [InlineData(2, 1800)]
    [InlineData(3, 3600)]
    [InlineData(4, 21600)]
    public void EachOpenedChestMakesTheNextGiftWaitLonger(int regalados, int segundos)
    {
        // A chest opened (Abrir 1) with the timer already past re-arms TimerRegalo by the current
        // count. For example, regalados 2 waits 1800 seconds and Regalados becomes 3, and exactly
        // one push is posted.
        Cargar(("TimerRegalo", Dentro(-5)), ("Abrir", 1), ("Regalados", regalados));
        Assert.InRange(Falta("TimerRegalo"), segundos - 60, segundos);
        Assert.Equal(regalados + 1, PlayerPrefs.GetInt("Regalados"));
        Assert.Equal(0, PlayerPrefs.GetInt("Abrir"));
        Assert.Single(OneSignal.posted);
        Assert.True(Get<BuyTiempo>().puedes);
    }

    [Fact]
    public void TheGiftCountdownShowsAndIsSavedOnPauseAndQuit()
    {
        Cargar(("TimerRegalo", Dentro(3661)));
        // 3661 seconds is 01:01:01, and only the prefix is compared because the last digit may
        // already read 0.
        Assert.StartsWith("01:01:0", Get<BuyTiempo>().hora.text);
        Assert.False(Get<BuyTiempo>().puedes);
        // On a fresh load, both a pause broadcast and Exit write the timer, which then lies within
        // ten seconds of now.
        Cargar();
        Engine.Broadcast("OnApplicationPause", true);
        Assert.InRange(Falta("TimerRegalo"), 0, 10);
        Cargar();
        Get<GestorCosas>().Exit();
        Assert.InRange(Falta("TimerRegalo"), 0, 10);
    }

    [Fact]
    public void SettingsToggleAndAreSaved()
    {
        Cargar();
        AjustesMenu ajustes = Get<AjustesMenu>();
        // Volume 1 records the muted state while the listener sits at 0, and a second call
        // restores full volume.
        ajustes.ToGleSound();
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(1, PlayerPrefs.GetInt("Volume"));
        ajustes.ToGleSound();
        Assert.Equal(1, AudioListener.volume);
        // Sombras flips between 60 and 30. At 30 the frame cap is 30 and the quality level is 0,
        // and LoadShadow then zeroes the shadow distance.
        ajustes.ToGleShadow();
        Assert.Equal(60, PlayerPrefs.GetInt("Sombras"));
        ajustes.ToGleShadow();
        Assert.Equal(30, PlayerPrefs.GetInt("Sombras"));
        Assert.Equal(30, Application.targetFrameRate);
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        ajustes.LoadShadow();
        Assert.Equal(0, QualitySettings.shadowDistance);
        // SumaCtrl cycles TipoControl and the label follows it: 1 reads Relative, and the next
        // press reads Directly.
        ajustes.SumaCtrl();
        Assert.Equal(1, PlayerPrefs.GetInt("TipoControl"));
        Assert.Equal("Control Relative", ajustes.Control.text);
        ajustes.SumaCtrl();
        Assert.Equal("Control Directly", ajustes.Control.text);

        // Saved settings apply at load: Sombras 30 turns the battery icon green, Volume 1 mutes,
        // and Rate 45 sets the frame rate.
        Cargar(("Sombras", 30), ("Volume", 1), ("Rate", 45), ("TipoControl", 1));
        ajustes = Get<AjustesMenu>();
        Assert.Equal(Color.green, ajustes.battery.color);
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(45, Application.targetFrameRate);
        Assert.Equal("Control Relative", ajustes.Control.text);
    }

    [Fact]
    public void TheLanguageSwitchesAndReloads()
    {
        Cargar();
        GestorCosas gestor = Get<GestorCosas>();
        Assert.False(gestor.menulg.activeSelf || gestor.MenuSett.enabled);
        // SacaLg and QuitaLg swap the language panel with the settings menu.
        gestor.SacaLg();
        Assert.True(gestor.menulg.activeSelf);
        Assert.False(gestor.MenuSett.enabled);
        gestor.QuitaLg();
        Assert.False(gestor.menulg.activeSelf);
        Assert.True(gestor.MenuSett.enabled);
        // CmbLg reloads the scene. NoUpdate then starts play, so the level banner and later
        // Muerto's continue prompt appear in Spanish.
        gestor.CmbLg("es");
        Run(0.1f);
        Get<GestorCosas>().NoUpdate();
        Assert.Equal("Nivel 1", Get<Invocando>().infoani.text);
        Get<GestorCosas>().Muerto();
        Assert.Equal("¿Continuar?", Get<GestorTx>().txconti.text);
    }

    [Fact]
    public void SignInScoresAchievementsAndSignOut()
    {
        Cargar();
        GameManager juego = GameManager.Instance;
        Assert.True(juego.Authenticated);
        Assert.Equal("Connected", Get<GestorCosas>().logintx.text);
        GestorDatos datos = Get<GestorDatos>();
        MasterCore.misPtos = 70;
        // Mandar saves misPtos as BestTop and posts it. CheckLogro(0) sets Vegeta and reports 100
        // on the first achievement.
        datos.Mandar();
        Assert.Equal(70, PlayerPrefs.GetInt("BestTop"));
        Assert.Equal(70, PlayGamesPlatform.Instance.scores["YOUR_LEADERBOARD_BEST_SCORE_ID"]);
        datos.CheckLogro(0);
        Assert.Equal(1, PlayerPrefs.GetInt("Vegeta"));
        Assert.Equal(100, PlayGamesPlatform.Instance.achievements["YOUR_ACHIEVEMENT_ID_0"]);
        datos.OnHighScores();
        Assert.True(Logged("leaderboard UI"));
        // Calling OnSignIn while signed in signs out, sets Conectado, and stays signed out across
        // RestartLevel. OnAchievements signs back in.
        datos.OnSignIn();
        Assert.False(juego.Authenticated);
        Assert.Equal(1, PlayerPrefs.GetInt("Conectado"));
        juego.RestartLevel();
        Run(0.1f);
        Assert.False(GameManager.Instance.Authenticated);
        Get<GestorDatos>().OnAchievements();
        Assert.True(juego.Authenticated);
        juego.CaptureScreenshot();
        Assert.True(Logged("Captured screen"));
        GestorDatos antes = Get<GestorDatos>();
        // QuitToMenu reloads the scene, so a different GestorDatos is found afterwards.
        juego.QuitToMenu();
        Run(0.1f);
        Assert.NotSame(antes, Get<GestorDatos>());
    }

    [Fact]
    public void ShopAndMenuPanels()
    {
        Cargar();
        GestorCosas gestor = Get<GestorCosas>();
        Assert.False(gestor.MenuSett.enabled || gestor.bckgCompraPj.activeSelf || gestor.txCompraPj.enabled || gestor.bckgAvisoSet.activeSelf || gestor.txRestoSet.enabled);
        // ComprasPJ opens the ship shop, sets decompraS and turns off MainCamera. ComprasWP swaps
        // to the weapon shop, and SlotsWin closes both.
        gestor.ComprasPJ();
        Assert.True(gestor.Todopj.activeSelf && gestor.MenuSPj.enabled && gestor.decompraS);
        Assert.False(gestor.MainCamera.activeSelf);
        gestor.ComprasWP();
        Assert.True(gestor.MenuWP.activeSelf && gestor.BloqueWeapo.activeSelf);
        Assert.False(gestor.Todopj.activeSelf);
        gestor.SlotsWin();
        Assert.False(gestor.MenuWP.activeSelf || gestor.BloqueWeapo.activeSelf || gestor.EligePj.activeSelf);
        gestor.aSetting();
        Assert.True(gestor.MenuSett.enabled);
        Assert.False(gestor.elRegal.activeSelf);
        // The two ActAviso calls show both warning backgrounds and their texts.
        gestor.ActAvisoPj(true);
        gestor.ActAvisoSet(true);
        Assert.True(gestor.bckgCompraPj.activeSelf && gestor.txCompraPj.enabled && gestor.bckgAvisoSet.activeSelf && gestor.txRestoSet.enabled);
        gestor.Muerto();
        Assert.True(gestor.MenuDead.activeSelf);
        // Going back to the main menu reloads the scene with decompraS cleared.
        gestor.aMain();
        Run(0.1f);
        Assert.False(Get<GestorCosas>().decompraS);
    }

    [Fact]
    public void ShipSkinsShowWhatIsUnlocked()
    {
        Cargar();
        Get<GestorCosas>().ComprasPJ();
        Transform naves = Get<GestorCosas>().Todopj.transform;
        // Child 0 is an unlocked ship and child 1 a locked one. The starting rotation is kept to
        // prove that the unlocked model turns.
        ChgPiel abierta = naves.GetChild(0).GetComponent<ChgPiel>(), cerrada = naves.GetChild(1).GetComponent<ChgPiel>();
        Quaternion giro = abierta.transform.rotation;
        Run(0.3f);
        Assert.Same(abierta.Abierto, abierta.miPiel.material);
        Assert.NotEqual(giro, abierta.transform.rotation);
        Assert.Same(cerrada.Cerrado, cerrada.miPiel.material);
        // A locked ship shows its Cerrado material with rotor and animation off, and the third
        // slot is named ???.
        Assert.False(cerrada.GetComponent<RotateHelice>().enabled);
        Assert.False(cerrada.GetComponent<Animation>().enabled);
        Assert.Equal("???", naves.GetChild(2).name);
        // Switching to the weapon shop and back leaves the model turning rather than reset to
        // identity.
        Get<GestorCosas>().ComprasWP();
        Get<GestorCosas>().ComprasPJ();
        Run(0.3f);
        Assert.NotEqual(Quaternion.identity, abierta.transform.rotation);
    }

    [Fact]
    public void TheFpsCounterReads60()
    {
        Cargar();
        Run(1);
        // After one second of frames, the counter reads 60 with two decimals.
        Assert.Equal("Fps : 60.00", Get<Frames>().GetComponent<Text>().text);
    }
}

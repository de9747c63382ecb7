/*
 * Plays full rounds to check pause and exit, score and gem saving, the game-over screen and its
 * rewards, ads and pushes. Muere ends a round by firing an enemy bullet at the hero and returns
 * the GestorDead that then runs the screen. Marcadores counts the HUD loops still running, so more
 * than one means duplicate loops and zero means they stopped.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static Escena;

/// <summary>Pause, exit, score and gems, the game-over screen, ads and pushes.</summary>
public class PartidaTests
{
    /// <summary>An enemy shot reaches the hero.</summary>
    static GestorDead Muere(int puntos)
    {
        // The score is set first so the death screen sees it. The bullet spawns on the hero and
        // hits during the next frame.
        MasterCore.misPtos = puntos;
        Spawn("BalaNorm", Heroe.transform.position.x, Heroe.transform.position.z);
        Engine.Frame();
        return Get<GestorDead>();
    }

    /// <summary>The HUD loops that MasterCore has running.</summary>
    static int Marcadores()
    {
        var coroutines = (System.Collections.IEnumerable)typeof(Engine).GetField("coroutines", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
        // Reads the Engine's private coroutine list. An entry counts while its done flag is false
        // and its routine's type name contains Marcadores.
        return coroutines.Cast<object>().Count(c => !Field<bool>(c, "done") && Field<object>(c, "routine").GetType().Name.Contains("Marcadores"));
    }

    [Fact]
    public void PauseStopsThePlayAndNoPausarCountsBackIn()
    {
        Jugar();
        Transform enemigo = Spawn("Creep", 0, 40);
        Run(3);
        // Escape pauses play: hero control turns off, and over two seconds the enemy neither moves
        // nor fires.
        Tecla(KeyCode.Escape);
        Assert.Equal(GestorCosas.Estados.EnPausa, GestorCosas.estado);
        Assert.False(Heroe.GetComponent<ControlHero>().enabled);
        Vector3 quieto = enemigo.position;
        int balas = GameObject.FindGameObjectsWithTag("AtaEne").Length;
        Run(2);
        Assert.Equal(quieto, enemigo.position);
        Assert.Equal(balas, GameObject.FindGameObjectsWithTag("AtaEne").Length);
        // NoPausar counts down before resuming. At 1.5 seconds it shows 2 and play is still
        // paused, and two seconds later play is back.
        Get<MasterCore>().NoPausar();
        Run(1.5f);
        Assert.Equal("2", Get<MasterCore>().PuasaCT.text);
        Assert.Equal(GestorCosas.Estados.EnPausa, GestorCosas.estado);
        Run(2);
        Assert.Equal(GestorCosas.Estados.Jugando, GestorCosas.estado);
        Assert.True(Heroe.GetComponent<ControlHero>().enabled);
        Tecla(KeyCode.Escape);
        Run(1.5f);
        // A second Escape while paused resumes play at once, and only one HUD loop must remain
        // after these cycles.
        Tecla(KeyCode.Escape);
        Assert.Equal(GestorCosas.Estados.Jugando, GestorCosas.estado);
        Assert.Equal(1, Marcadores());
        Get<MasterCore>().Pausar();
        Assert.Equal(GestorCosas.Estados.EnPausa, GestorCosas.estado);
        Assert.True(Get<MasterCore>().BackPau.activeSelf);
    }

    [Fact]
    public void EscapeOnTheMenuAsksBeforeQuitting()
    {
        Cargar();
        GestorCosas gestor = Get<GestorCosas>();
        Run(1);
        Assert.False(gestor.CarteExit.activeSelf);
        // On the menu, Escape opens the exit card. CancelExit closes it and Exit requests a quit.
        Tecla(KeyCode.Escape);
        Assert.True(gestor.CarteExit.activeSelf);
        gestor.CancelExit();
        Assert.False(gestor.CarteExit.activeSelf);
        gestor.Exit();
        Assert.True(Engine.quitRequested);
    }

    [Theory]
    [InlineData(50, 100)]
    [InlineData(150, 150)]
    public void DeathSavesTheBestOnlyWhenBeatenAndTheGemsAlways(int puntos, int mejor)
    {
        Jugar(("GuardaPrimer", 1), ("Monos", 100), ("Piedras", 5));
        // Within 0.6 seconds the HUD shows the new score, plays the masPtos animation, and then
        // shows the gems.
        MasterCore.misPtos = 30;
        Run(0.6f);
        Assert.Equal("30", Get<MasterCore>().Ptos.text);
        Assert.NotNull(Get<MasterCore>().masPtos.lastPlayed);
        MasterCore.misDiam = 7;
        Run(0.6f);
        Assert.Equal("7", Get<MasterCore>().DiamanWP.text);
        // Monos keeps the best score, so 50 leaves 100 while 150 replaces it. Piedras always saves
        // the current 7 gems, and the HUD loop stops after death.
        Muere(puntos);
        Assert.Equal(mejor, PlayerPrefs.GetInt("Monos"));
        Assert.Equal(7, PlayerPrefs.GetInt("Piedras"));
        Run(0.6f);
        Assert.Equal(0, Marcadores());
    }

    [Fact]
    public void NegativeGemsClampAndArmaCargaPicksTheWeapon()
    {
        // A negative gem count loads as 0 and is written back. ArmaCarga stores the weapon choice.
        Cargar(("Piedras", -5));
        Assert.Equal(0, MasterCore.misDiam);
        Assert.Equal(0, PlayerPrefs.GetInt("Piedras"));
        Get<MasterCore>().ArmaCarga(2);
        Assert.Equal(2, PlayerPrefs.GetInt("WeaponActual"));
    }

    [Fact]
    public void GameOverSavesAPhotoAndOffersAContinueThatTapsShorten()
    {
        Jugar();
        GestorDead dead = Muere(60);
        // Death saves a screenshot as myphoto.png in persistentDataPath, and the test checks its
        // first four bytes.
        byte[] foto = File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "myphoto.png"));
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, foto.Take(4).ToArray());
        Assert.True(dead.BContador.activeSelf);
        // At 60 points a continue countdown appears, and five taps plus five seconds end it and
        // show Bearn. At 40 points in a new game, no countdown is offered.
        for (int i = 0; i < 5; i++) { Input.Hold(500, 500); Engine.Frame(); Input.Release(); Engine.Frame(); }
        Run(5);
        Assert.False(dead.BContador.activeSelf);
        Assert.True(dead.Bearn.activeSelf);

        Jugar();
        Assert.False(Muere(40).BContador.activeSelf);
    }

    [Theory]
    [InlineData(49, false)]
    [InlineData(50, true)]
    public void ReviveCoinCostsFiftyGems(int gemas, bool revive)
    {
        Jugar(("GuardaPrimer", 1), ("Piedras", gemas));
        // With 50 gems, ReviveCoin subtracts 50, sets Sigue, hides the death menu and returns
        // control. With 49 gems nothing changes.
        Muere(60).ReviveCoin();
        Assert.Equal(revive, !Get<GestorCosas>().MenuDead.activeSelf);
        Assert.Equal(revive, Heroe.GetComponent<ControlHero>().enabled);
        Assert.Equal(revive ? gemas - 50 : gemas, MasterCore.misDiam);
        Assert.Equal(revive ? 1 : 0, PlayerPrefs.GetInt("Sigue"));
        if (revive)
        {
            // After a revive, the next death offers no countdown.
            Assert.False(Muere(60).BContador.activeSelf);
            return;
        }
        // Without enough gems, ReviveAds still revives the hero and sets Sigue.
        Get<GestorDead>().ReviveAds();
        Assert.True(Heroe.GetComponent<ControlHero>().enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("Sigue"));
    }

    [Theory]
    [InlineData(9, 0, true)]
    [InlineData(49, 0, true)]
    [InlineData(10, 0, false)]
    [InlineData(99, 1, false)]
    public void TheRatingPromptComesAtSomeGames(int partidas, int rateado, bool pide)
    {
        // The prompt shows with Partidas at 9 or 49, but not at 10, nor at 99 once Rateado is 1.
        Jugar(("GuardaPrimer", 1), ("Partidas", partidas), ("Rateado", rateado));
        GestorDead dead = Muere(0);
        Assert.Equal(pide, dead.MenuRate.activeSelf);
        if (!pide) return;
        // NoRate closes the prompt and sets Cerrado. Rateus opens a URL and sets Rateado, and 2.1
        // seconds later CamaRegal shows.
        dead.NoRate();
        Assert.False(dead.MenuRate.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Cerrado"));
        dead.Rateus();
        Assert.True(Logged("OpenURL"));
        Assert.Equal(1, PlayerPrefs.GetInt("Rateado"));
        Run(2.1f);
        Assert.True(dead.CamaRegal.activeSelf);
    }

    [Theory]
    [InlineData(1, 11)]
    [InlineData(3, 5)]
    public void AHeroTrialEndsAfterItsGames(int pruebas, int heroe)
    {
        // A trial of hero 5 takes one from Pruebas per game. Going from 1 to 0 switches
        // PlayerActual to 11, while from 3 the hero stays 5.
        Jugar(("GuardaPrimer", 1), ("PlayerActual", 5), ("Probando", 1), ("Pruebas", pruebas));
        Muere(0);
        Assert.Equal(heroe, PlayerPrefs.GetInt("PlayerActual"));
        Assert.Equal(pruebas - 1, PlayerPrefs.GetInt("Pruebas"));
    }

    [Fact]
    public void GiftsChestAndCoins()
    {
        Jugar(("GuardaPrimer", 1), ("Piedras", 600), ("TimerRegalo", System.DateTime.Now.AddSeconds(-5).ToBinary().ToString()));
        GestorDead dead = Muere(0);
        // With a gift due, GetGift shows. Entrega unlocks one more hero and takes the gems from
        // 600 down to 100.
        Assert.True(dead.GetGift.activeSelf);
        int abiertos = Juego.Heroes.Count(h => PlayerPrefs.GetInt(h) == 1);
        dead.Entrega();
        Assert.Equal(abiertos + 1, Juego.Heroes.Count(h => PlayerPrefs.GetInt(h) == 1));
        Assert.Equal(100, PlayerPrefs.GetInt("Piedras"));
        dead.aBaul();
        Assert.True(dead.ElBaul.activeSelf);
        // abrelo brings the gems to between 300 and 599 and sets Abrir. GanaMonedas with
        // RewarCoinOk adds 160 to 318 more, and the scene reloads within 4.1 seconds.
        dead.abrelo();
        Assert.InRange(MasterCore.misDiam, 300, 599);
        Assert.Equal(MasterCore.misDiam, PlayerPrefs.GetInt("Piedras"));
        Assert.Equal(1, PlayerPrefs.GetInt("Abrir"));
        int antes = MasterCore.misDiam;
        dead.GanaMonedas();
        dead.RewarCoinOk();
        Assert.InRange(MasterCore.misDiam - antes, 160, 318);
        Run(4.1f);
        Assert.NotSame(dead, Get<GestorDead>());
    }

    [Fact]
    public void WithEveryHeroUnlockedNoTrialIsOfferedAndTheGiftKeepsTheGems()
    {
        // With every hero key at 1, no trial card is shown and Entrega leaves all 600 gems.
        Jugar(Juego.Heroes.Select(h => (h, (object)1)).Append(("GuardaPrimer", 1)).Append(("Piedras", 600)).ToArray());
        GestorDead dead = Muere(0);
        Assert.False(dead.CartelTryHero.activeSelf);
        dead.Entrega();
        Assert.Equal(600, MasterCore.misDiam);
        SinErrores();
    }

    [Fact]
    public void TheSmallButtons()
    {
        Jugar(("GuardaPrimer", 1), ("Monos", 77));
        GestorDead dead = Muere(0);
        // With no gift due, aBaul leaves the chest and its camera closed.
        Assert.False(dead.bRegaloPack.activeSelf || dead.texBil.activeSelf || dead.bSal.activeSelf || dead.Parits.activeSelf || dead.partismias.activeSelf);
        dead.aBaul();
        Assert.False(dead.ElBaul.activeSelf || dead.bAbre.activeSelf || dead.CamaRegal.activeSelf);
        dead.SacaAviso();
        Assert.True(dead.bRegaloPack.activeSelf);
        // YaEstaOk sets ThugLife, UanPunch and InstaladoAir, and Compartir writes the score 77
        // into the share text.
        dead.YaEstaOk();
        Assert.Equal("Pack unlocked!", dead.txRegalPack.text);
        Assert.Equal(new[] { 1, 1, 1 }, new[] { "ThugLife", "UanPunch", "InstaladoAir" }.Select(k => PlayerPrefs.GetInt(k)));
        dead.Compartir();
        Assert.Equal("Score :77", dead.myScortx.text);
        dead.AFreeGift();
        Assert.True(dead.OpenFigt.activeSelf && dead.Regalico.activeSelf);
        dead.AbreGift();
        Assert.Equal("StreDale", dead.Regalico.GetComponent<Animation>().lastPlayed);
        dead.SalBaul();
        Assert.True(dead.bPlay.activeSelf);
        Assert.False(dead.CamaRegal.activeSelf);
    }

    [Fact]
    public void RewardedAdsGrantTheirRewards()
    {
        Cargar(("WeaponActual", 2));
        ClaseAds ads = Get<ClaseAds>();
        // With WeaponActual 2, the armas reward sets Tipo2, Armero and Ads, leaves BobaFett at 0,
        // and resets contadorAds to 5. An unknown placement leaves the counter alone.
        ads.ShowRewardedAd("armas");
        Assert.Equal(new[] { 0, 1, 1, 1 }, new[] { "BobaFett", "Armero", "Tipo2", "Ads" }.Select(k => PlayerPrefs.GetInt(k)));
        Assert.Equal(5, ClaseAds.contadorAds);
        ClaseAds.contadorAds = 9;
        ads.ShowRewardedAd("nada");
        Assert.Equal(9, ClaseAds.contadorAds);
        // getCoin adds 80 to 159 gems, ContiCoin sets Sigue, and tryHero starts a three-game trial
        // with VideoHero set. The scene reloads by the next frame.
        ads.ShowRewardedAd("getCoin");
        Assert.InRange(MasterCore.misDiam, 80, 159);
        ads.ShowRewardedAd("ContiCoin");
        Assert.Equal(1, PlayerPrefs.GetInt("Sigue"));
        ads.ShowRewardedAd("tryHero");
        Assert.Equal(new[] { 1, 3, 1 }, new[] { "Probando", "Pruebas", "VideoHero" }.Select(k => PlayerPrefs.GetInt(k)));
        Engine.Frame();
        Assert.NotSame(ads, Get<ClaseAds>());
    }

    [Fact]
    public void ForcedAdsNoticesAndWipe()
    {
        Cargar();
        // A counter of 1 forces an ad on the way to the menu and resets the counter to 5.
        ClaseAds.contadorAds = 1;
        Get<GestorCosas>().aMain();
        Run(0.1f);
        Assert.Equal(1, Advertisement.shown);
        Assert.Equal(5, ClaseAds.contadorAds);

        // With ads unavailable, the Aviso notice shows instead, including for a rewarded request,
        // which then grants no gems.
        Advertisement.adsAvailable = false;
        Get<GestorCosas>().aMain();
        Run(0.1f);
        ClaseAds ads = Get<ClaseAds>();
        Assert.True(ads.Aviso.activeSelf);
        ads.CierraAviso();
        ads.ShowRewardedAd("getCoin");
        Assert.True(ads.Aviso.activeSelf);
        Assert.Equal(0, MasterCore.misDiam);

        // An instance created with borraTodo set wipes the saved data and clears GuardaPrimer.
        ads.borraTodo = true;
        Object.Instantiate(ads.gameObject);
        Assert.Equal(0, PlayerPrefs.GetInt("GuardaPrimer"));
    }

    [Fact]
    public void PushesGoOutWithTheGiftTimerAndTagsOnDeath()
    {
        Jugar(("TimerRegalo", System.DateTime.Now.AddSeconds(-5).ToBinary().ToString()), ("Abrir", 1));
        // A due gift timer with Abrir 1 posts one push at start. Death then sends the score, the
        // gems and the games played as string tags.
        Assert.Single(OneSignal.posted);
        Muere(20);
        Assert.Equal("20", OneSignal.tags["Monos"]);
        Assert.Equal("0", OneSignal.tags["Piedras"]);
        Assert.Equal("1", OneSignal.tags["Partidas"]);
    }
}

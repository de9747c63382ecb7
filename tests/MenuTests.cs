/*
 * Checks the menu side of a fresh load: the prefs and hero chosen on first launch, how saved prefs
 * select the hero on later launches, and that the play call starts a run that spawns enemies.
 */
using UnityEngine;
using Xunit;
using static Escena;

public class MenuTests
{
    [Fact]
    public void FirstLaunchPicksHeroTwoAndShowsTheMenu()
    {
        Cargar();
        Assert.Equal(1, PlayerPrefs.GetInt("GuardaPrimer"));
        Assert.Equal(2, PlayerPrefs.GetInt("PlayerActual"));
        Assert.Equal(1, PlayerPrefs.GetInt("EnderLol"));
        // On first launch the hero in the scene must be the EnderLol clone, and six Back objects
        // must exist with EsceBatmRare listed first.
        Assert.Equal("EnderLol (Clone)", Heroe.name);
        Assert.False(Heroe.GetComponent<ControlHero>().enabled);
        Assert.Equal(6, GameObject.FindGameObjectsWithTag("Back").Length);
        Assert.Equal("EsceBatmRare", GameObject.FindGameObjectsWithTag("Back")[0].name);
        Assert.Equal(GestorCosas.Estados.Menude, GestorCosas.estado);
        Assert.True(Get<GestorCosas>().Logo.enabled);
        Assert.False(Get<Invocando>().enabled);
        SinErrores();
    }

    [Theory]
    [InlineData(0, "Goku", 1, "ThugLife (Clone)")]
    [InlineData(1, "Goku", 1, "Goku (Clone)")]
    [InlineData(1, "Goku", 0, "Piloto (Clone)")]
    public void LaterLaunchesReadTheSavedOrARandomUnlockedHero(int randomiza, string heroe, int abierto, string esperado)
    {
        // With GuardaPrimer already set, the three rows cover Randomiza 0, and Randomiza 1 with
        // Goku unlocked or locked. Cargar's fixed seed makes any random pick repeatable.
        Cargar(("GuardaPrimer", 1), ("PlayerActual", 5), ("Randomiza", randomiza), (heroe, abierto));
        Assert.Equal(esperado, Heroe.name);
    }

    [Fact]
    public void PlayStartsARunWithWaves()
    {
        Cargar();
        // The score is set to 30 first, so the assertion after NoUpdate shows that starting a run
        // clears it.
        MasterCore.misPtos = 30;
        Get<GestorCosas>().NoUpdate();
        Assert.Equal(0, MasterCore.misPtos);
        Assert.Equal(GestorCosas.Estados.Jugando, GestorCosas.estado);
        Assert.True(Heroe.GetComponent<ControlHero>().enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("Partidas"));
        Run(3);
        Assert.NotNull(Object.FindObjectOfType<BaseVida>());
        SinErrores();
    }
}

/*
 * Shared test driver. Cargar rebuilds the game as a fresh install: it gives the engine a new
 * temporary folder and reseeds randomness. It then writes the requested prefs and puts the game's
 * static fields and platform singletons back to start values. Finally it registers the game, loads
 * the scene Juego and runs one frame. The remaining helpers are thin wrappers over Engine, Input
 * and PoolManager used by every test class, and the assembly attribute runs tests one at a time
 * because all of them share this process-wide state.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the scene "Juego" afresh, as a new install would with the given saved prefs, and drives it.</summary>
static class Escena
{
    public static void Cargar(params (string clave, object valor)[] prefs)
    {
        // A new GUID under the temp path means no two loads ever share a data folder.
        Engine.Reset(Path.Combine(Path.GetTempPath(), "juego-tests", Guid.NewGuid().ToString("N")));
        Engine.output = null;
        UnityEngine.Random.InitState(7);
        // Int values go to SetInt. Any other value is cast to string, so a value of another type
        // throws InvalidCastException.
        foreach ((string clave, object valor) in prefs)
            if (valor is int n) PlayerPrefs.SetInt(clave, n); else PlayerPrefs.SetString(clave, (string)valor);
        // Static state outlives a scene, as in the engine; a new install starts it over.
        foreach (FieldInfo f in typeof(GestorCosas).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
            if (f.FieldType == typeof(GestorCosas.EstadoActual)) f.SetValue(null, null);
        GestorCosas.estado = GestorCosas.Estados.Menude;
        MasterCore.misPtos = 0;
        Invocando.CantiDifi = 0;
        Invocando.lifeJefe = 400;
        ClaseAds.contadorAds = 15;
        // Replaces the GameManager singleton with a new instance built through its non-public
        // constructor, since CreateInstance is called with nonPublic true.
        typeof(GameManager).GetField("sInstance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, Activator.CreateInstance(typeof(GameManager), true));
        Social.Active = new UnityEngine.SocialPlatforms.Local();
        PlayGamesPlatform.Instance = null;
        OneSignal.Reset();
        Advertisement.Reset();
        Juego.Register();
        Engine.LoadScene("Juego");
        Engine.Frame();
    }

    /// <summary>From the menu into a run, as the play button does.</summary>
    public static void Jugar(params (string clave, object valor)[] prefs)
    {
        Cargar(prefs);
        Get<GestorCosas>().NoUpdate();
        Engine.Frame();
    }

    public static T Get<T>() where T : Component { return Engine.Find<T>(); }
    public static void Run(float seconds) { Engine.Run(seconds); }
    public static void Tecla(KeyCode key) { Input.PressKey(key); Engine.Frame(); }
    public static Transform Spawn(string name, float x, float z) { return PoolManager.Spawn(name, new Vector3(x, 5, z)); }
    public static GameObject Heroe { get { return GestorCosas.miBoss.gameObject; } }
    public static bool Logged(string part) { return Engine.logs.Any(l => l.Contains(part)); }
    /// <summary>
    /// Comparing against an empty array makes a failure print the offending Error or Exception
    /// lines.
    /// </summary>
    public static void SinErrores() { Assert.Equal(new string[0], Engine.logs.Where(l => l.StartsWith("Error") || l.StartsWith("Exception")).ToArray()); }
    /// <summary>
    /// Passes when the two points are less than 0.01 apart, and the failure message shows both
    /// vectors.
    /// </summary>
    public static void Cerca(Vector3 esperado, Vector3 real) { Assert.True(Vector3.Distance(esperado, real) < 0.01f, esperado + " != " + real); }
    public static T Field<T>(object target, string name)
    {
        // A name that matches no field gives a null FieldInfo, so the call throws
        // NullReferenceException.
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }
}

using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: does the host's part. Registers and loads the scene "Juego", then runs the actions
/// given on the command line, printing a status line after each.
///   N               run N seconds of frames
///   Type.Method     a button's click: that public method on the scene's component of that type
///   Type.Method=arg the same with one argument (text, number or true/false)
///   key=Escape      the key is pressed for the next frame
///   tap=x,y         the pointer is held at those screen pixels (1080x1920) from now on; tap= lets go
/// With no action: the menu for 2 s, GestorCosas.NoUpdate, then 60 s of play.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length == 0) args = new[] { "2", "GestorCosas.NoUpdate", "60" };
        Juego.Register();
        Engine.LoadScene("Juego");
        Status("loaded");
        foreach (string action in args)
        {
            if (Engine.quitRequested) break;
            Apply(action);
            Status(action);
        }
    }

    public static void Apply(string action)
    {
        if (float.TryParse(action, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            Engine.Run(seconds);
        }
        else if (action.StartsWith("key="))
        {
            Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), action.Substring(4)));
            Engine.Frame();
        }
        else if (action.StartsWith("tap="))
        {
            string[] xy = action.Substring(4).Split(',');
            if (xy.Length == 2) Input.Hold(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
            else Input.Release();
            Engine.Frame();
        }
        else Click(action);
    }

    /// <summary>As a UI button would: what the method throws is logged and the game goes on.</summary>
    public static void Click(string action)
    {
        string[] parts = action.Split('=', 2);
        string[] call = parts[0].Split('.');
        Type type = typeof(GestorCosas).Assembly.GetType(call[0]);
        object target = type == null ? null : typeof(Component).IsAssignableFrom(type)
            ? Engine.Find(type) : type.GetProperty("Instance")?.GetValue(null);
        MethodInfo method = type?.GetMethod(call[1]);
        if (target == null || method == null)
        {
            Debug.LogError("No such button: " + action);
            return;
        }
        object[] arguments = new object[method.GetParameters().Length];
        if (arguments.Length == 1)
            arguments[0] = Convert.ChangeType(parts[1], method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture);
        try { method.Invoke(target, arguments); }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
    }

    static void Status(string action)
    {
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[{0,7:F2}s] {1,-24} estado={2} puntos={3} gemas={4}",
            Time.time, action, GestorCosas.estado, MasterCore.misPtos, MasterCore.misDiam));
    }
}

// Test helper: drives the game as the host does, from a fresh start in its own data folder.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public static class Play
{
    /// <summary>A fresh start with an empty save folder (or the given one, to read back a save).</summary>
    public static string Fresh(string dataDir = null)
    {
        dataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        UnityEngine.Debug.Quiet = true;
        GameHost.Start(dataDir);
        return dataDir;
    }

    public static void Click(string name) { Assert.True(GameHost.Click(name), "could not click " + name); Engine.Step(); }
    public static void Wait(float seconds) { Engine.Run(seconds); }

    public static T Find<T>(string name) where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.name == name);
    }

    /// <summary>The text of the first active Text of that name.</summary>
    public static string Text(string name) { return Find<Text>(name)?.text; }

    public static bool Shown(string name) { return GameHost.Active(name).Any(); }

    /// <summary>What the engine caught and logged as errors: none is expected.</summary>
    public static void NoErrors() { Assert.Empty(Engine.Errors); }
}

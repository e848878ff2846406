using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the host does, on a fresh saved game: a new PlayerPrefs file and the
/// tables read again from the data file.</summary>
public static class Play
{
    public static void NewGame()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json"));
        Restart();
    }

    /// <summary>A new run of the program on the same saved game.</summary>
    public static void Restart()
    {
        typeof(WaveController).GetField("loaded", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        MenuController.outfromgameplay = MenuController.nextmapforwin = MenuController.currentMission = MenuController.mode = 0;
        Engine.Errors.Clear();
        Scenes.Register();
        Program.Run("scene MainMenu");
    }

    public static string Do(params string[] commands)
    {
        string output = "";
        foreach (var c in commands) output += Program.Run(c);
        return output;
    }
}

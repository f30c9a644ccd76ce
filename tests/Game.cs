/*
 * Each test starts from a reset simulation, cleared level stats, an empty saved profile and the
 * Menu scene, with the named scene loaded after it. Do and Run pass straight through to the
 * command and simulation layers. Tests never run in parallel, since they all share one engine.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test from a reset engine, an empty profile and the named scene.</summary>
public static class Game
{
    public static void Start(string scene = "Menu")
    {
        Simulation.Reset();
        LevelSettings.Instance.ClearStats();
        // The profile file is named per process and deleted before use, so every test starts with
        // no saved profile; File.Delete does nothing when the file is missing.
        string profile = Path.Combine(Path.GetTempPath(), "meteorz-test-" + System.Environment.ProcessId + ".json");
        File.Delete(profile);
        PlayerPrefs.Path = profile;
        DataManager.Instance.InitializeData();
        Scenes.RegisterAll();
        Simulation.LoadNow("Menu");
        if (scene != "Menu") Simulation.LoadNow(scene);
    }

    public static string Do(string command) => Commands.Execute(command);

    public static void Run(float seconds) => Simulation.Run(seconds);
}

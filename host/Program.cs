// The start: builds the scenes, loads the menu and plays the game from typed commands (see README).
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    /// <summary>Where the profile (PlayerPrefs) is saved between starts.</summary>
    public static readonly string ProfilePath =
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".meteorz-profile.json");

    public static void Main(string[] args)
    {
        Scenes.RegisterAll();
        PlayerPrefs.Path = ProfilePath;
        Simulation.LoadNow("Menu");
        LevelScene.StartTest(args);
        Simulation.Frame();
        Console.WriteLine("Type help for the commands.");

        string line;
        while (!Simulation.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string output = Commands.Execute(line);
            if (!string.IsNullOrEmpty(output)) Console.WriteLine(output);
        }
    }
}

// The scenes the host can build, by the names the scripts load them with.
// A scene not registered here prints "Scene NAME is not built" when loaded.
using UnityEngine;

public static class Scenes
{
    public static void RegisterAll()
    {
        Simulation.RegisterScene("Menu", MenuScenes.BuildMenu);
        Simulation.RegisterScene("Credits", MenuScenes.BuildCredits);
        Simulation.RegisterScene("StoryIntro", MenuScenes.BuildStoryIntro);
        Simulation.RegisterScene("Level", LevelScene.Build);
        Simulation.RegisterScene("Tutorial", LevelScene.BuildTutorial);
        Simulation.RegisterScene("PlanetSelector", PlanetSelectorScene.Build);
        Simulation.RegisterScene("Stargen", StargenScene.Build);
    }
}

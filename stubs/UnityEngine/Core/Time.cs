// Stand-in for Unity's Time: the loop's fixed step scaled by timeScale, game time and unscaled real time.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; } = Simulation.Step;
        public static float time { get { return (float)Simulation.gameTime; } }
        public static float timeScale { get; set; } = 1f;
        public static float realtimeSinceStartup { get; internal set; }
    }
}

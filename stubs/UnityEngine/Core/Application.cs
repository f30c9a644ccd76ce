// Stand-in for Unity's Application, Screen and Debug: level loading through the loop, a fixed 800 x 480 screen, printing.
namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName { get { return Simulation.levelName; } }
        public static void LoadLevel(string name) { Simulation.LoadLevel(name); }
        public static void Quit() { Simulation.QuitRequested = true; }
        public static void OpenURL(string url) { Simulation.Print("Open URL: " + url); }
    }

    public static class Screen
    {
        public static int width { get { return 800; } }
        public static int height { get { return 480; } }
        public static bool showCursor { get; set; } = true;
    }

    public static class Debug
    {
        public static void Log(object message) { Simulation.Print(message == null ? "Null" : message.ToString()); }
    }
}

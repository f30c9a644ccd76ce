// Stand-in for Unity's Random: one shared generator; setting seed restarts a repeatable sequence.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();
        static int currentSeed;

        public static int seed
        {
            get { return currentSeed; }
            set { currentSeed = value; rng = new System.Random(value); }
        }

        /// <summary>Integer range: max is excluded (min is returned when max &lt;= min).</summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : min + rng.Next(max - min);
        }

        /// <summary>Float range: both ends included.</summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * (float)(rng.Next(0x1000001) / (double)0x1000000);
        }
    }
}

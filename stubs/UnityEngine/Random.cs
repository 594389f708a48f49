// Stand-in for Unity's engine (UnityEngine): random numbers (int range excludes max, float range includes it).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_Random = new System.Random();

        public static int Range(int min, int max)
        {
            return min >= max ? min : s_Random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (float)s_Random.NextDouble() * (max - min);
        }
    }
}

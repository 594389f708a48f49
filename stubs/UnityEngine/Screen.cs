// Stand-in for Unity's engine (UnityEngine): a fixed 1280x720 landscape screen (the game lays its UI out 1280 wide).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width
        {
            get { return 1280; }
        }

        public static int height
        {
            get { return 720; }
        }

        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }
}

// Stand-in for CodeStage Anti-Cheat Toolkit (Detectors): once started, calls back when an obscured value is found changed behind its mask.
using System;

namespace CodeStage.AntiCheat.Detectors
{
    public class ObscuredCheatingDetector
    {
        private static Action s_callback;

        public static void StartDetection(Action callback)
        {
            s_callback = callback;
        }

        // Called by an obscured value whose unmasked value differs from its check copy; the callback runs once.
        internal static void OnCheatingDetected()
        {
            Action callback = s_callback;
            s_callback = null;
            if (callback != null)
            {
                callback();
            }
        }
    }
}

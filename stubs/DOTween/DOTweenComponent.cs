// Stand-in for DOTween (DG.Tweening.Core): the hidden runner object ("[DOTween]") whose behaviour moves every tween each frame
// and which survives level loads.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    public class DOTweenComponent : MonoBehaviour
    {
        private static readonly List<Tweener> s_tweens = new List<Tweener>();
        private static GameObject s_runner;

        internal static void Add(Tweener tween)
        {
            // A new runner (the first, or one made after the engine destroyed the old one) starts with no tweens.
            if (s_runner == null)
            {
                s_tweens.Clear();
                s_runner = new GameObject("[DOTween]");
                s_runner.AddComponent<DOTweenComponent>();
                DontDestroyOnLoad(s_runner);
            }
            s_tweens.Add(tween);
        }

        // Stops the tweens of the target where they are; returns how many were stopped.
        internal static int Kill(object target)
        {
            int count = 0;
            foreach (Tweener tween in s_tweens.ToArray())
            {
                if (tween.target == target)
                {
                    tween.killed = true;
                    s_tweens.Remove(tween);
                    count++;
                }
            }
            return count;
        }

        private void Update()
        {
            foreach (Tweener tween in s_tweens.ToArray())
            {
                if (tween.killed)
                {
                    continue;
                }
                // A tween whose target is gone stops.
                Object unityTarget = tween.target as Object;
                if (!ReferenceEquals(unityTarget, null) && unityTarget == null)
                {
                    s_tweens.Remove(tween);
                    continue;
                }
                if (tween.Step(Time.deltaTime))
                {
                    s_tweens.Remove(tween);
                }
            }
        }
    }
}

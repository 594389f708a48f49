// Stand-in for DOTween (DG.Tweening): the shortcut methods on Unity objects that the game calls.
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        private const int Vibrato = 10;

        // Shakes the local position in x and y for the duration: it jumps to a new random offset (up to strength, less as
        // the shake fades) ten times a second, moving there smoothly, and ends back at the position it started from.
        public static Tweener DOShakePosition(this Transform target, float duration, float strength)
        {
            Vector3 start = target.localPosition;
            Vector3 fromOffset = Vector3.zero;
            Vector3 toOffset = Vector3.zero;
            int leg = -1;
            Tweener tween = new Tweener();
            tween.target = target;
            tween.duration = duration;
            tween.update = elapsed =>
            {
                float legTime = 1f / Vibrato;
                int current = (int)(elapsed / legTime);
                if (current != leg)
                {
                    leg = current;
                    fromOffset = toOffset;
                    float fade = 1f - elapsed / duration;
                    toOffset = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f) * (strength * fade);
                }
                float t = (elapsed - current * legTime) / legTime;
                target.localPosition = start + Vector3.Lerp(fromOffset, toOffset, t);
            };
            tween.finish = () => target.localPosition = start;
            DOTweenComponent.Add(tween);
            return tween;
        }

        // Stops the component's tweens where they are (without completing them); returns how many were stopped.
        public static int DOKill(this Component target)
        {
            return DOTweenComponent.Kill(target);
        }
    }
}

// Stand-in for DOTween (DG.Tweening): a running tween, moved each frame by the DOTween runner object.
using System;

namespace DG.Tweening
{
    public class Tweener
    {
        internal object target;
        internal float duration;
        internal float elapsed;
        internal bool killed;

        // Sets the tweened value for the time elapsed and for the end.
        internal Action<float> update;
        internal Action finish;

        // Moves the tween on by dt seconds; returns true when it has ended.
        internal bool Step(float dt)
        {
            elapsed += dt;
            if (elapsed >= duration)
            {
                finish();
                return true;
            }
            update(elapsed);
            return false;
        }
    }
}

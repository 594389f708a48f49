// Stand-in for Spine's runtime (spine-csharp): the mix (crossfade) times set between pairs of animations.
using System.Collections.Generic;

namespace Spine
{
    public class AnimationStateData
    {
        private readonly Dictionary<KeyValuePair<string, string>, float> m_mixes = new Dictionary<KeyValuePair<string, string>, float>();

        public void SetMix(string fromName, string toName, float duration)
        {
            m_mixes[new KeyValuePair<string, string>(fromName, toName)] = duration;
        }

        internal float GetMix(string fromName, string toName)
        {
            float duration;
            return m_mixes.TryGetValue(new KeyValuePair<string, string>(fromName, toName), out duration) ? duration : 0f;
        }
    }
}

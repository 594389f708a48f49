// Stand-in for Spine's runtime (spine-csharp): a skeleton's tint and the attachments set on its slots (nothing is drawn).
using System.Collections.Generic;

namespace Spine
{
    public class Skeleton
    {
        internal float r = 1f;
        internal float g = 1f;
        internal float b = 1f;

        private readonly Dictionary<string, string> m_attachments = new Dictionary<string, string>();

        public float A { get; set; } = 1f;

        public void SetAttachment(string slotName, string attachmentName)
        {
            m_attachments[slotName] = attachmentName;
        }

        // Slots go back to their setup attachments.
        public void SetSlotsToSetupPose()
        {
            m_attachments.Clear();
        }
    }
}

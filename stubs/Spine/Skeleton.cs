// Stand-in for Spine's runtime (spine-csharp): a skeleton's alpha and its slots' attachments (nothing is drawn, so an
// attachment set is not kept).
namespace Spine
{
    public class Skeleton
    {
        public float A { get; set; } = 1f;

        public void SetAttachment(string slotName, string attachmentName)
        {
        }

        // Slots go back to their setup attachments.
        public void SetSlotsToSetupPose()
        {
        }
    }
}

// Stand-in for the AnySDK platform SDK (anysdk): the SDK itself; the game runs on the local test channel.
namespace anysdk
{
    public class AnySDK
    {
        // Channel of a build that runs without a platform (the callers parse it as a number).
        private const string LocalChannelId = "999999";

        private static AnySDK instance;

        public static AnySDK getInstance()
        {
            if (instance == null)
            {
                instance = new AnySDK();
            }
            return instance;
        }

        public string getChannelId()
        {
            return LocalChannelId;
        }

        // Nothing is held by the platform, so there is nothing to release.
        public void release()
        {
        }
    }
}

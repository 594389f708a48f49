// Stand-in for the AnySDK platform SDK (anysdk): the SDK's start-up object; there is no platform to start.
namespace anysdk
{
    public class AnyInit
    {
        private static AnyInit instance;

        public static AnyInit getInstance()
        {
            if (instance == null)
            {
                instance = new AnyInit();
            }
            return instance;
        }
    }
}

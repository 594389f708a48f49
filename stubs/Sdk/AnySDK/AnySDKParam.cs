// Stand-in for the AnySDK platform SDK (anysdk): an argument of a platform function call.
namespace anysdk
{
    public class AnySDKParam
    {
        // No platform function is supported, so a parameter is never read.
        public AnySDKParam(int value)
        {
        }
    }
}

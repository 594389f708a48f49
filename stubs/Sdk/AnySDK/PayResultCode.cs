// Stand-in for the AnySDK platform SDK (anysdk): result codes of the billing plugin's callbacks.
namespace anysdk
{
    public enum PayResultCode
    {
        kPaySuccess,
        kPayFail,
        kPayCancel,
        kPayNetworkError,
        kPayProductionInforIncomplete,
        kPayNowPaying
    }
}

// Stand-in for the AnySDK platform SDK (anysdk): result codes of the user (sign-in) plugin's callbacks.
namespace anysdk
{
    public enum UserActionResultCode
    {
        kInitSuccess,
        kInitFail,
        kLoginSuccess,
        kLoginNetworkError,
        kLoginFail,
        kLoginCancel,
        kLogoutSuccess,
        kLogoutFail,
        kPlatformEnter,
        kPlatformBack,
        kPausePage,
        kExitPage,
        kAntiAddictionQuery,
        kRealNameRegister,
        kAccountSwitchSuccess,
        kAccountSwitchFail,
        kOpenShop
    }
}

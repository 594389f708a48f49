// Stand-in for the AnySDK platform SDK (anysdk): where the platform's floating tool bar is shown.
namespace anysdk
{
    public enum ToolBarPlace
    {
        kToolBarBottomLeft
    }
}

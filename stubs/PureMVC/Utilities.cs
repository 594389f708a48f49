// Stand-in for PureMVC's utilities namespace (PureMVC.Utilities): one file names it in a using and uses no type from it.
// A namespace with no type is not seen from another assembly, so it holds an internal marker.
namespace PureMVC.Utilities
{
    static class NamespaceMarker
    {
    }
}

// Stand-in for HOTween's plugins namespace (Holoville.HOTween.Plugins): one file names it in a using and uses no type
// from it. A namespace with no type is not seen from another assembly, so it holds an internal marker.
namespace Holoville.HOTween.Plugins
{
    static class NamespaceMarker
    {
    }
}

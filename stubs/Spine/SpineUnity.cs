// Stand-in for Spine's Unity runtime namespace (Spine.Unity): one file names it in a using and uses no type from it (the
// game reaches the runtime's classes in the global namespace). A namespace with no type is not seen from another
// assembly, so it holds an internal marker.
namespace Spine.Unity
{
    static class NamespaceMarker
    {
    }
}

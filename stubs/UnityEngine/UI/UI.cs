// Stand-in for Unity's engine (UnityEngine.UI): the namespace that two files import; they use none of its types, so it holds only a marker.
namespace UnityEngine.UI
{
    static class NamespaceMarker
    {
    }
}

// Stand-in for the Highlighting System package (HighlightingSystem): two files name its namespace in a using and use no
// type from it. A namespace with no type is not seen from another assembly, so it holds an internal marker.
namespace HighlightingSystem
{
    static class NamespaceMarker
    {
    }
}

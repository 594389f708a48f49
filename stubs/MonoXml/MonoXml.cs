// Stand-in for Mono.Xml: three files name the namespace in a using and use no type from it (no SecurityParser call).
// A namespace with no type is not seen from another assembly, so it holds an internal marker.
namespace Mono.Xml
{
    static class NamespaceMarker
    {
    }
}

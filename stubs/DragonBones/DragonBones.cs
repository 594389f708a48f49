// Stand-in for the DragonBones runtime and its Unity part (DragonBones, DragonBonesUnity): two files name these namespaces
// in usings and use no type from them. A namespace with no type is not seen from another assembly, so each holds an
// internal marker.
namespace DragonBones
{
    static class NamespaceMarker
    {
    }
}

namespace DragonBonesUnity
{
    static class NamespaceMarker
    {
    }
}

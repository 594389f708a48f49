// Stand-in for outside libraries' namespaces that the game's files name in a `using` and from which no line
// uses a type. A namespace with no type is not seen from another assembly, so each holds an internal marker.
namespace ExitGames.Client.Photon.LoadBalancing
{
    static class NamespaceMarker
    {
    }
}

namespace SmartLocalization.Editor
{
    static class NamespaceMarker
    {
    }
}

namespace Sdk.Protocol.Response
{
    static class NamespaceMarker
    {
    }
}

namespace SimpleFramework
{
    static class NamespaceMarker
    {
    }
}

namespace SampleClassLibrary
{
    static class NamespaceMarker
    {
    }
}

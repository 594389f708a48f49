// Stand-in for outside libraries' namespaces that the game's files name in a `using` and from which no line uses a type.
namespace ExitGames.Client.Photon.LoadBalancing { }
namespace SmartLocalization.Editor { }
namespace Sdk.Protocol.Response { }
namespace SimpleFramework { }
namespace SampleClassLibrary { }

// Stand-in for the Unity engine: namespaces the game's code only imports (no type from them is used); one internal
// placeholder type each makes the namespace exist.
namespace UnityEngine.Networking { internal static class NamespacePlaceholder { } }
namespace UnityEngine.Networking.Types { internal static class NamespacePlaceholder { } }
namespace UnityEngine.Video { internal static class NamespacePlaceholder { } }
namespace UnityEngine.AI { internal static class NamespacePlaceholder { } }
namespace UnityEngine.Assertions { internal static class NamespacePlaceholder { } }
namespace UnityEngine.SocialPlatforms { internal static class NamespacePlaceholder { } }

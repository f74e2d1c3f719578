// Stand-in for two namespaces of Android plug-ins that SDKMonetizationWrapper imports and uses
// nothing from: com.one.vk.androidsdk (the VK Android SDK) and com.etcetera.androidsocial (an
// Android social plug-in). An empty namespace declaration leaves nothing in an assembly, so each
// holds one internal marker type: that is what lets `using` find the namespace from the game's
// assembly.
namespace com.one.vk.androidsdk
{
    internal static class NamespaceMarker
    {
    }
}

namespace com.etcetera.androidsocial
{
    internal static class NamespaceMarker
    {
    }
}

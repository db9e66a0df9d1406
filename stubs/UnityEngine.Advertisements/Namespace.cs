// Stand-in for the Unity Ads namespace, which the game imports but does not use.
namespace UnityEngine.Advertisements
{
    internal static class Namespace { }
}

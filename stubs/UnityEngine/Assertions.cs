// Stand-in for the Unity engine's UnityEngine.Assertions namespace: the game only imports it.
namespace UnityEngine.Assertions
{
    internal static class NamespaceAnchor
    {
    }
}

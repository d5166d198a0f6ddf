// Stand-in for the Unity engine's UnityEngine.VR namespace: the game names it in a using directive
// (StateLanding) and calls nothing in it, so it holds one empty type to exist.
namespace UnityEngine.VR
{
    public static class VRSettings
    {
    }
}

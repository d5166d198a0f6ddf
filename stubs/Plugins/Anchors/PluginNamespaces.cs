// Stand-ins for plug-ins the game only imports (`using`) and never calls: Advanced Inspector
// (editor attributes), CodeStage's Advanced FPS Counter and SimpleJSON. A namespace exists only
// with a type in it, so each holds an empty internal one.
namespace AdvancedInspector
{
    internal static class NamespaceAnchor
    {
    }
}

namespace CodeStage.AdvancedFPSCounter
{
    internal static class NamespaceAnchor
    {
    }
}

namespace SimpleJSON
{
    internal static class NamespaceAnchor
    {
    }
}

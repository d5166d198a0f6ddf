/*
 * Empty subclass of the alignment minigame's Selector, adding nothing.
 */
using MinigameAlignment;

namespace MinigameAssembly
{
    public class AssemblySelector : Selector
    {
    }
}

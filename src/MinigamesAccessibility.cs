/*
 * Holds a compile-time switch for disabling minigames, set to false.
 */
using BelmeZa;

public class MinigamesAccessibility : UnityBehaviour
{
    public const bool DisableMinigames = false;
}

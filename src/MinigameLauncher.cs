/*
 * Base for components that start a minigame when the Minigames map picks them.
 */
using BelmeZa;

public abstract class MinigameLauncher : UnityBehaviour
{
    public abstract void LaunchMinigame();
}

/*
 * Records the ISS model as the minigame source, then loads the assembly minigame scene.
 */
using Museum;
using UnityEngine;

public class AssemblyMinigameLauncher : MinigameLauncher
{
    public override void LaunchMinigame()
    {
        Museum.Museum.SetMinigameSource(ArModelType.ISS);
        ESceneMap.Value.VrLoadScene(EScene.MinigameAssembly);
    }
}

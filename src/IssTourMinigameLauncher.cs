/*
 * Records the ISS model as the minigame source, then loads the ISS tour scene.
 */
using Museum;
using UnityEngine;

public class IssTourMinigameLauncher : MinigameLauncher
{
    public override void LaunchMinigame()
    {
        Museum.Museum.SetMinigameSource(ArModelType.ISS);
        ESceneMap.Value.VrLoadScene(EScene.IssTour);
    }
}

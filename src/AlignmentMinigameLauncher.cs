/*
 * Records the Apollo model as the minigame source, then loads the alignment minigame scene.
 */
using Museum;
using UnityEngine;

public class AlignmentMinigameLauncher : MinigameLauncher
{
    public override void LaunchMinigame()
    {
        Museum.Museum.SetMinigameSource(ArModelType.Apollo);
        ESceneMap.Value.VrLoadScene(EScene.MinigameAlignment);
    }
}

/*
 * Records Columbia as the minigame source, then loads the sequence minigame's VR scene.
 */
using Museum;

public class SequenceMinigameLauncher : global::MinigameLauncher 
{
	public override void LaunchMinigame() 
	{
		global::Museum.Museum.SetMinigameSource(global::Museum.ArModelType.Columbia);
        ESceneMap.Value.VrLoadScene(EScene.MinigameSequence);
	}
}

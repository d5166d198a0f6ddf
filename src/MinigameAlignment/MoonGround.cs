/*
 * Switches the ground's scale when the minigame's state changes. It uses goingDownScale for states
 * whose environment is GoingDown and normalScale for any other.
 */
namespace MinigameAlignment
{
	using BelmeZa;
	using UnityEngine;

public class MoonGround : UnityBehaviour 
{
	[SerializationOptions(AutoInject = true, RequireNotNull = true)]
	[SerializeField]
	private Minigame minigame;
	[SerializeField]
	private Vector3 normalScale;
	[SerializeField]
	private Vector3 goingDownScale;
	
	private void Awake()
	{
		// Subscribes in Awake, before Minigame.Start raises the first change, so the start state's
		// scale is applied.
		minigame.GameStateChanged += MinigameOnGameStateChanged;
	}

	private void MinigameOnGameStateChanged(GameState gameState)
	{
		if (gameState.EnvironnementState == EnvironnementState.GoingDown)
		{
			transform.localScale = goingDownScale;
		}
		else
		{
			transform.localScale = normalScale;
		}
	}
}
}

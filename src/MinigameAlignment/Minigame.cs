/*
 * Runs the alignment minigame's state machine. Start deactivates every GameState found, activates
 * the start state and subscribes to the adapter's exit and reset buttons. ChangeState switches
 * states either at once or behind a fade to black. Each switch deactivates the old state,
 * activates the new one with the previous state, and raises GameStateChanged. LateUpdate hands
 * control to the current state each frame. While a fade runs, further change requests are dropped.
 */
namespace MinigameAlignment
{
using System;
using System.Collections;
using System.Collections.Generic;
using BelmeZa;
using Plate;
using UnityEngine;

public class Minigame : UnityBehaviour
{
	public event System.Action<GameState> GameStateChanged;
	[SerializationOptions(FindAll = true, RequireNotNull = true)]
	[SerializeField]
	private List<GameState> allGameStates;
	[SerializeField]
	[SerializationOptions(RequireNotNull = true)]
	private GameState startState;
	[SerializeField]
	[SerializationOptions(RequireNotNull = true)]
	private Fading.PlaneFader planeFader;
	[SerializationOptions(AutoInject = true, RequireNotNull = true)]
	[SerializeField]
	private PlateAdapter adapter;
	[SerializeField]
	[SerializationOptions(AutoInject = true, RequireNotNull = true)]
	private TogglableHelpSource helpSource;

	private Optional<GameState> gameState;
	/// <summary>
	/// Holds the pending state while a fade transition runs; it is empty otherwise.
	/// </summary>
	private Optional<GameState> currentTransition;

	public void ChangeState(GameState newState, bool useFadeToBlack)
	{
		// A request that arrives during a fade is ignored, not queued.
		if (currentTransition.HasValue)
		{
			return;
		}
		if (useFadeToBlack)
		{
			StartCoroutine(ChangeStateTransition(newState));
		}
		else
		{
			ChangeState(newState);
		}
	}

	/// <summary>
	/// With FadeToBlackTime 1, the screen fades to black over 0.5 s, waits 0.5 s, then starts a 0.5
	/// s fade back. The switch happens as the fade back begins, so the change occurs while the
	/// screen is dark.
	/// </summary>
	private IEnumerator ChangeStateTransition(GameState newState)
	{
		currentTransition = new Optional<GameState>(newState);
		planeFader.FadeIn(FadeValues.Instance.FadeToBlackTime / 2);
		yield return new WaitForSeconds(FadeValues.Instance.FadeToBlackTime / 2);
		planeFader.FadeOut(FadeValues.Instance.FadeToBlackTime / 2);
		// Cleared before the switch, so a state's OnActivate may request another change.
		currentTransition = new Optional<GameState>();
		ChangeState(newState);
	}

	private void ChangeState(GameState newState)
	{
		if (gameState.HasValue)
		{
			gameState.Value.OnDeactivate();
		}
		newState.OnActivate(gameState);
		gameState = new Optional<GameState>(newState);
		FunctionUtil.SafeInvoke(GameStateChanged, newState);
	}
	
	private void Start()
	{
		// Deactivates every state first, so only the start state is active afterward.
		DeactivateAll();
		ChangeState(startState);
		helpSource.IsHelpUsable = true;
		adapter.ExitPressed += OnExitPressed;
		adapter.ResetPressed += OnResetPressed;
	}

	private void OnResetPressed()
	{
		// A reset returns to the start state behind a fade to black.
		ChangeState(startState, true);
	}

	private void OnExitPressed()
	{
		ESceneMapExtensions.VrLoadScene(ESceneMap.Value, EScene.Museum);
	}

	void DeactivateAll()
	{
		for (int i = 0; i < allGameStates.Count; i++)
		{
			allGameStates[i].OnDeactivate();
		}
	}

	/// <summary>
	/// Runs after all Update calls, so states see this frame's movement.
	/// </summary>
	void LateUpdate()
	{
		if (gameState.HasValue)
		{
			gameState.Value.UpdateSelectedState(this);
		}
	}
}
}

/*
 * Base for the minigame's states. Minigame calls OnActivate and OnDeactivate around each switch
 * and UpdateSelectedState every LateUpdate.
 */
namespace MinigameAlignment
{
using BelmeZa;
using UnityEngine;
using UnityEngine.EventSystems;

public abstract class GameState : UnityBehaviour
{
	public abstract EnvironnementState EnvironnementState { get; }

	/// <summary>
	/// lastState is empty when no state was active before, as on the first switch in
	/// Minigame.Start.
	/// </summary>
	public virtual void OnActivate(Optional<GameState> lastState)
	{

	}

	public virtual void OnDeactivate()
	{

	}

	public virtual void UpdateSelectedState(Minigame minigame)
	{
	}
}
}

/*
 * Runs the ISS tour as a state machine over IssTourSceneState objects. Start deactivates every
 * listed state and activates the initial one; ChangeState deactivates the current state and
 * activates the new one, passing it the previous state. ChangeStateFadeToBlack records a pending
 * transition, refuses further requests until the fader's completion callback clears it and
 * switches state, and LateUpdate lets the active state update each frame.
 */
using System.Collections.Generic;
using DG.Tweening;
using BelmeZa;
using UnityEngine;

namespace IssTour
{

	public class IssTour : UnityBehaviour 
	{
		[SerializationOptions (RequireNotNull = true, FindAll = true)]
		[SerializeField] private List<IssTourSceneState> states;
    
		[SerializeField] [SerializationOptions (AutoInject = true, RequireNotNull = true)]
		private IssTourSceneState initialState;

		[SerializeField] [SerializationOptions (AutoInject = true, RequireNotNull = true)]
		private IssTourViewer viewer;
		[SerializationOptions (AutoInject = true, RequireNotNull = true)]
		[SerializeField] private Fading.PlaneFader fader;
    
		private Optional<IssTourSceneState> state;
		private Optional<IssTourSceneState> currentTransition;

		private void Start()
		{
			states.ForEach(x => x.DeactivateState());
			ChangeState(initialState);
		}

		public void ChangeState(IssTourSceneState newState)
		{
			// Captured before reassignment; it is empty on the first call from Start.
			var lastState = state;

			if (state.HasValue)
			{
				state.Value.DeactivateState();
			}

			state = new Optional<IssTourSceneState>(newState);
			state.Value.ActivateState(viewer, lastState);
		}

		/// <summary>
		/// Changes to a new state.
		/// </summary>
		/// <param name="newState">New state.</param>
		public void ChangeStateFadeToBlack(IssTourSceneState newState)
		{
			if (IsInStateTransition())
			{
				return;
			}

			currentTransition = new Optional<IssTourSceneState>(newState);

			System.Action<Fading.Fader> whenComplete = unused =>
			{
				// The pending transition is cleared before ChangeState so that a state activated
				// here can request its own fade.
				currentTransition = new Optional<IssTourSceneState>();
				ChangeState(newState);
			};

			fader.FadeInThenFadeOut(FadeValues.Instance.FadeToBlackTime, null, whenComplete);
		}

		public bool IsInStateTransition()
		{
			return currentTransition.HasValue;
		}

		private void LateUpdate()
		{
			if (state.HasValue)
			{
				state.Value.UpdateSelectedState(viewer);
			}
		}
	}
	
}

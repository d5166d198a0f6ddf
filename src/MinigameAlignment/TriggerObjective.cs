/*
 * Scene object whose position a trigger target follows, exposing its configured trigger sound. It
 * runs a small state object each frame; both state classes have empty Update bodies. The state is
 * created in Start, so Update relies on Start having run first.
 */
using BelmeZa;
using UnityEngine;

namespace MinigameAlignment
{
	public class TriggerObjective : UnityBehaviour
	{
		[SerializeField]
		private MinigameAlignmentSounds.Sounds triggersound;

		private TriggerObjectiveState triggerObjectiveState;

		public MinigameAlignmentSounds.Sounds Triggersound
		{
			get
			{
				return triggersound;
			}
		}

		private void Update()
		{
			triggerObjectiveState.Update();
		}

		private void Start()
		{
			triggerObjectiveState = new UnselectedState();
		}

		public interface TriggerObjectiveState
		{
			void Update();
		}

		public class UnselectedState : TriggerObjectiveState
		{
			public void Update()
			{
			}
		}

		public class SelectedState : TriggerObjectiveState
		{
			public void Update()
			{
			}
		}
	}
}

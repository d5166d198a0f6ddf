/*
 * Runs a trigger activity for a Target as a small state machine: the current state object, first a
 * wait-for-input state, does each update and decides when the activity is done. SetupFadeoutState
 * plays the objective's trigger sound and moves to the fade-out state, and TryReplay returns to
 * waiting while replays remain.
 */
using BelmeZa;
using System.Collections.Generic;
using UnityEngine;

namespace MinigameAlignment
{
	/// <summary>
	/// A look-and-trigger activity that waits for input, fades out, and repeats totalReplayTimes
	/// times.
	/// </summary>
	public class TriggerTarget : TargetActivity
	{
		private TriggerObjective objective;
		private TriggerTargetState state;
		private TriggerConfig config;
		/// <summary>
		/// Starts at totalReplayTimes and each replay spends one, so a value of 2 gives three
		/// waiting rounds in all.
		/// </summary>
		private int leftReplayTimes;

		private List<TriggerObjective> usedObjectives = new List<TriggerObjective>();

		public TriggerTarget(Target target, TriggerObjective objective, TriggerConfig triggerConfig)
		{
			config = triggerConfig;
			leftReplayTimes = triggerConfig.totalReplayTimes;
			usedObjectives.Add(objective);
			SetupWaitInputState(target, objective);
		}

		bool TargetActivity.IsDone(Target target)
		{
			// Done-ness comes from the current state object, so the answer follows whichever of
			// waiting or fading is active.
			return this.state.IsDone(target, this);
		}

		public TriggerConfig Config
		{
			get
			{
				return config;
			}
		}

		public Optional<TriggerObjective> TriggerObjective
		{
			get
			{
				return new Optional<TriggerObjective>(objective);
			}
		}

		public Optional<LookObjective> LookObjective
		{
			get
			{
				return new Optional<LookObjective>();
			}
		}

		public ActivityType ActivityType
		{
			get
			{
				return ActivityType.TriggerTarget;
			}
		}

		private void SetupWaitInputState(Target target, TriggerObjective objective)
		{
			this.objective = objective;
			this.state = new TriggerWaitInput(target, config);
		}

		public void SetupFadeoutState(Target target)
		{
			// None skips playback; any other value is played with its enum name as the audio key.
			if (objective.Triggersound != MinigameAlignmentSounds.Sounds.None)
			{
				AudioController.Play(objective.Triggersound.ToString());
			}
			this.state = new TriggerTargetFadeOut(target, this);
		}

		public bool ShouldReplayAgain
		{
			get
			{
				return leftReplayTimes > 0;
			}
		}

		public void TryReplay(Target target)
		{
			// When ShouldDestroy is set, the activity is switched to destruction, but the replay
			// below still reconfigures this instance.
			if (target.ShouldDestroy)
			{
				target.SetActivity(new DestructionActivity());
			}

			// Replays reuse the same objective each time.
			if (ShouldReplayAgain)
			{
				--leftReplayTimes;
				usedObjectives.Add(objective);
				SetupWaitInputState(target, objective);
			}
		}

		public void Update(Target target)
		{
			// Each frame is forwarded to the current state, which gets this activity along with
			// the target.
			state.Update(target, this);
		}
	}
}

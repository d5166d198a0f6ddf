/*
 * Trigger-target state that fades the target to transparent while keeping it on the objective's
 * position. Once fully transparent, it either asks TriggerTarget to replay or reports done,
 * depending on ShouldReplayAgain.
 */
using BelmeZa;
using UnityEngine;

namespace MinigameAlignment
{
	public class TriggerTargetFadeOut : TriggerTargetState
	{
		public TriggerTargetFadeOut(Target target, TriggerTarget triggerTarget)
		{
			// The fade starts as soon as the state is constructed.
			target.LerpToColor(null, TargetColorType.Normal, TargetAlphaType.Transparent);
		}

		public bool IsDone(Target target, TriggerTarget triggerTarget)
		{
			return triggerTarget.ShouldReplayAgain == false && target.IsTransparent;
		}

		public void Update(Target target, TriggerTarget triggerTarget)
		{
			MoveTarget(target, triggerTarget);
			if (triggerTarget.ShouldReplayAgain && target.IsTransparent)
			{
				triggerTarget.TryReplay(target);
			}
		}

		private static void MoveTarget(Target target, TriggerTarget triggerTarget)
		{
			// Assumes the trigger objective is present, as in TriggerWaitInput.
			Vector3 localTargetPos = target.ToLocalPosition(triggerTarget.TriggerObjective.Value.transform.position);
			target.MoveTo(localTargetPos);
		}
	}
}

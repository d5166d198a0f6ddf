/*
 * Trigger-target state that shows the trigger sprite fading in and keeps the target on the
 * objective's position. It hands over to the fade-out state when the player looks at the target
 * and presses the Cardboard trigger, or when config.timeout seconds have passed. It never reports
 * done itself.
 */
using UnityEngine;

namespace MinigameAlignment
{
	public class TriggerWaitInput : TriggerTargetState
	{
		private TriggerConfig config;
		private int replayTimes;
		private float timeSinceStateStart;

		public TriggerWaitInput(Target target, TriggerConfig config)
		{
			this.config = config;
			this.timeSinceStateStart = 0;

			//	Set visuals
			target.ChangeToTriggerSprite();
			// A zero-time lerp to transparent, then a default-time lerp to solid, so the fade-in
			// is built on top of the transparent colour.
			target.LerpToColor(0, TargetColorType.Normal, TargetAlphaType.Transparent);
			target.LerpToColor(null, TargetColorType.Normal, TargetAlphaType.Solid);
		}

		public bool IsDone(Target target, TriggerTarget triggerTarget)
		{
			return false;
		}

		public void Update(Target target, TriggerTarget triggerTarget)
		{
			// Accumulated per frame from the first Update, so the timeout counts from when the
			// state starts updating.
			timeSinceStateStart += Time.deltaTime;
			// Reapplied every frame, so another sprite set on the target does not persist while
			// this state runs.
			target.ChangeToTriggerSprite();
			MoveTarget(target, triggerTarget);
			WaitInput(target, triggerTarget);
			WaitTimeout(target, triggerTarget);
		}

		private static void MoveTarget(Target target, TriggerTarget triggerTarget)
		{
			Vector3 localTargetPos = target.ToLocalPosition(triggerTarget.TriggerObjective.Value.transform.position);
			target.MoveTo(localTargetPos);
		}

		private void WaitInput(Target target, TriggerTarget triggerTarget)
		{
			if (target.IsBeingLookedAt && Cardboard.SDK.Triggered)
			{
				triggerTarget.SetupFadeoutState(target);
			}
		}

		private void WaitTimeout(Target target, TriggerTarget triggerTarget)
		{
			// Example: with a timeout of 5, fade-out begins on the first frame the accumulated
			// time reaches 5.
			if (timeSinceStateStart >= config.timeout)
			{
				triggerTarget.SetupFadeoutState(target);
			}
		}
	}
}

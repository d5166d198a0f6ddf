/*
 * Activity that fades its target to transparent and destroys the target's game object once the
 * alpha reaches zero; it carries no trigger or look objective and never reports done.
 */
using UnityEngine;

namespace MinigameAlignment
{
	public class DestructionActivity : TargetActivity
	{
		public Optional<TriggerObjective> TriggerObjective
		{
			get
			{
				return new Optional<TriggerObjective>();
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
				return ActivityType.Destruction;
			}
		}

		public bool IsDone(Target target)
		{
			return false;
		}

		public void Update(Target target)
		{
			// A null lerp time makes Target use its defaultColorLerpTime.
			target.LerpToColor(null, TargetColorType.Normal, TargetAlphaType.Transparent);
			if (target.IsTransparent)
			{
				GameObject.Destroy(target.gameObject);
			}
		}
	}
}

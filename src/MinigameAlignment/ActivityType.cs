/*
 * Flags enum of target activity kinds; None is bit 1, not zero.
 */
using System;

namespace MinigameAlignment
{
	[Flags]
	public enum ActivityType
	{
		None = 1 << 0,
		LookingTarget = 1 << 1,
		TriggerTarget = 1 << 2,
		Destruction = 1 << 3
	}
}

/*
 * Value pair of a replay count and a timeout, compared against elapsed seconds in
 * TriggerWaitInput.
 */
namespace MinigameAlignment
{
	public struct TriggerConfig
	{
		public int totalReplayTimes;
		public float timeout;

		public TriggerConfig(int totalReplayTimes, float timeout)
		{
			this.totalReplayTimes = totalReplayTimes;
			this.timeout = timeout;
		}
	}
}

// The alignment minigame's target behaviours: what a Target asks of its activity and of the
// activity's current state.
namespace MinigameAlignment
{
	/// <summary>
	/// What a Target does: the objective it follows and when it is done.
	/// </summary>
	public interface TargetActivity
	{
		Optional<TriggerObjective> TriggerObjective { get; }
		Optional<LookObjective> LookObjective { get; }
		ActivityType ActivityType { get; }
		bool IsDone(Target target);
		void Update(Target target);
	}

	/// <summary>
	/// One step of a TriggerTarget (waiting for the trigger, fading out).
	/// </summary>
	public interface TriggerTargetState
	{
		bool IsDone(Target target, TriggerTarget triggerTarget);
		void Update(Target target, TriggerTarget triggerTarget);
	}

	/// <summary>
	/// One step of a LookTarget (moving, waiting for the gaze, ending), at one objective.
	/// </summary>
	public interface LookTargetState
	{
		LookObjective Objective { get; }
		bool IsDone(Target target, LookTarget lookTarget);
		void Update(Target target, LookTarget lookTarget);
	}

	/// <summary>
	/// Where the player's successes are scored.
	/// </summary>
	public interface AddPoints
	{
		void AddPointsLookTarget();
		void AddPointsForLeverPressed();
	}
}

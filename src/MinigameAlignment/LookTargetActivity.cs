/*
 * LookTarget is an activity that moves a Target through a sequence of LookObjective spots. It does
 * so by swapping among three states. LookTargetMove eases the target to a chosen objective and
 * then hands over to LookTargetWait. The wait holds the target there, counts how long the player
 * gazes at it and how long it has waited, and starts the next move on enough gaze or on timeout.
 * After TotalNumberObjectives moves, LookTargetEnd fades the target out, and the activity reports
 * done once the target is transparent. The states call back into LookTarget to replace its current
 * state.
 */
namespace MinigameAlignment
{
	using System.Collections.Generic;
	using BelmeZa;
	using UnityEngine;

/// <summary>
/// Marker component for a spot the target can move to.
/// </summary>
public class LookObjective : UnityBehaviour
{

}

public class LookTarget : TargetActivity
{
	private LookTargetConfig config;
	private LookTargetState state;
	private int remainingObjectives;
	private List<LookObjective> usedObjectives = new List<LookObjective>();

	/// <summary>
	/// The starting objective is added to the used list before the first pick. The first state is
	/// created here, so Update and IsDone always have one.
	/// </summary>
	public LookTarget(Target target, LookObjective lookObjective, LookTargetConfig config)
	{
		this.config = config;
		remainingObjectives = config.TotalNumberObjectives;
		usedObjectives.Add(lookObjective);
		target.LerpToColor(0.0f, TargetColorType.Normal, TargetAlphaType.Transparent);
		target.ChangeToLookSprite();
		TrySpawnNextMoveState(target, lookObjective);
	}

	/// <summary>
	/// A look activity has no trigger objective, so this is always empty.
	/// </summary>
	public Optional<TriggerObjective> TriggerObjective { get { return new Optional<TriggerObjective>(); } }
	public Optional<LookObjective> LookObjective { get { return new Optional<LookObjective>(state.Objective); } }

	public ActivityType ActivityType
	{
		get { return ActivityType.LookingTarget; }
	}
	
	public LookTargetConfig Config
	{
		get { return config; }
	}

	public void TrySpawnNextMoveState(Target target, LookObjective objective)
	{
		// This does not return, so the look state below is still replaced after the destruction
		// activity is set.
		if (target.ShouldDestroy)
		{
			target.SetActivity(new DestructionActivity());
		}
		// With TotalNumberObjectives 3, three moves happen and the fourth call switches to the end
		// state.
		if (remainingObjectives > 0)
		{
			// Every objective picked so far, including the starting one, is passed to
			// PickDifferent.
			var targetPosition = config.Objectives.PickDifferent(usedObjectives);
			usedObjectives.Add(targetPosition);
			state = new LookTargetMove(target, this, targetPosition);
			remainingObjectives--;
		}
		else
		{
			state = new LookTargetEnd(target, objective);
		}
	}

	public void SetupWaitState(Target target, LookObjective objective)
	{
		state = new LookTargetWait(target, this, objective);
	}
	
	public bool IsDone(Target target)
	{
		return state.IsDone(target, this);
	}
	
	public void Update(Target target)
	{
		state.Update(target, this);
	}
}

/// <summary>
/// MoveSpeed is distance per second in the target's local space; Timeout and HoverTime are seconds
/// compared against summed frame times.
/// </summary>
public struct LookTargetConfig
{
	public readonly AddPoints AddPoints;
	public readonly List<LookObjective> Objectives;
	public readonly float MoveSpeed;
	public readonly float Timeout;
	public readonly float HoverTime;
	public readonly int TotalNumberObjectives;

	
	public LookTargetConfig(float moveSpeed, float timeout, float hoverTime, int totalNumberObjectives, List<LookObjective> objectives, NormalPlayerScore addPoints)
	{
		MoveSpeed = moveSpeed;
		Timeout = timeout;
		HoverTime = hoverTime;
		TotalNumberObjectives = totalNumberObjectives;
		Objectives = objectives;
	    AddPoints = addPoints;
	}
}

public class LookTargetEnd : LookTargetState
{
	private LookObjective objective;

	public LookTargetEnd(Target target, LookObjective objective)
	{
		this.objective = objective;
		target.LerpToColor(null, TargetColorType.Normal, TargetAlphaType.Transparent);
	}
	
	public LookObjective Objective
	{
		get { return objective; }
	}

	/// <summary>
	/// The activity finishes only from this state, once the fade started in the constructor reaches
	/// full transparency.
	/// </summary>
	public bool IsDone(Target target, LookTarget lookTarget)
	{
		return target.IsTransparent;
	}
	
	public void Update(Target target, LookTarget lookTarget)
	{ 
	}
}

public class LookTargetMove : LookTargetState
{
	private LerpVector vectorMove;
	private LookObjective lookObjective;
	
	public LookTargetMove(Target target, LookTarget lookTarget, LookObjective lookObjective)
	{
		this.lookObjective = lookObjective;
		var speed = lookTarget.Config.MoveSpeed;
		var initialPosition = target.ToLocalPosition(target.transform.position);
		var finalPosition = target.ToLocalPosition(lookObjective.transform.position);
		var distance = Vector3.Distance(initialPosition, finalPosition);
		// For example, a local distance of 2 at MoveSpeed 4 gives a 0.5 s eased move.
		var time = distance / speed;
		vectorMove = new LerpVector(initialPosition, finalPosition, time);
		vectorMove.LerpFunction = MinigameGravity.GravityMath.EaseInOut;
		target.LerpToColor(null, TargetColorType.Normal, TargetAlphaType.AlmostTransparent);
	}
	
	public LookObjective Objective
	{
		get { return lookObjective; }
	}

	/// <summary>
	/// Never done here; the wait state always follows the move.
	/// </summary>
	public bool IsDone(Target target, LookTarget lookTarget)
	{
		return false;
	}
	
	public void Update(Target target, LookTarget lookTarget)
	{
		vectorMove.Update();
		target.MoveTo(vectorMove.Lerp);
		if (vectorMove.IsDone)
		{
			// Replaces the activity's state, so this instance stops receiving updates after this
			// frame.
			lookTarget.SetupWaitState(target, lookObjective);
		}
	}
}

public class LookTargetWait : LookTargetState
{
	private Vector3 localPosition;
	private float currentHoverTime;
	private float currentTimeout;
	private LookObjective objective;
	
	public LookTargetWait(Target target, LookTarget lookTarget, LookObjective objective)
	{
		this.objective = objective;
		// Captured on entry and reapplied every frame, which pins the target where the move ended.
		localPosition = target.ToLocalPosition(target.transform.position);
	}
	
	public LookObjective Objective
	{
		get { return objective; }
	}

	public bool IsDone(Target target, LookTarget lookTarget)
	{
		return false;
	}

	public void Update(Target target, LookTarget lookTarget)
	{
		MoveTarget(target, lookTarget);
		UpdateViewerGaze(target);
		// Hover is checked before timeout within a frame.
		UpdateHoverTime(target, lookTarget);
		UpdateTimeout(target, lookTarget);
	}

	private void MoveTarget(Target target, LookTarget lookTarget)
	{
		target.MoveTo(localPosition);
	}

	private void UpdateViewerGaze(Target target)
	{
		if (target.IsBeingLookedAt)
		{
			target.LerpToColor(null, TargetColorType.Good, TargetAlphaType.SemiTransparent);
			// Gaze time is cumulative: it is not reset when the player looks away, so separate
			// glances add up.
			currentHoverTime += Time.deltaTime;
		}
		else
		{
			target.LerpToColor(null, TargetColorType.Normal, TargetAlphaType.Solid);
		}
	}

	private void UpdateHoverTime(Target target, LookTarget lookTarget)
	{
		if (currentHoverTime > lookTarget.Config.HoverTime)
		{
			// Only a successful hover awards points; a timeout moves on without them.
			lookTarget.Config.AddPoints.AddPointsLookTarget();

			lookTarget.TrySpawnNextMoveState(target, objective);
		}
	}

	private void UpdateTimeout(Target target, LookTarget lookTarget)
	{
		// The check uses the total before this frame's time is added, and both limits use strict
		// comparison.
		if (currentTimeout > lookTarget.Config.Timeout)
		{
			lookTarget.TrySpawnNextMoveState(target, objective);

		}
		currentTimeout += Time.deltaTime;
	}
}
}

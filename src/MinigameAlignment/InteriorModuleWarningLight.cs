/*
 * Drives the interior warning light through an Animator "Warn" bool. While descending, it lights
 * only below the observation height when the score reports a bad landing. The alarm sounds on each
 * off-to-on change, and Deactivate turns the light off with no sound.
 */
namespace MinigameAlignment
{
	using BelmeZa;
	using UnityEngine;

public class InteriorModuleWarningLight : UnityBehaviour
{
	[SerializationOptions(RequireNotNull = true)]
	[SerializeField]
	private AlignmentMinigameConfig config;
	[SerializeField]
	[SerializationOptions(AutoInject = true, RequireNotNull = true)]
	private NormalPlayerScore normalPlayerScore;

	/// <summary>
	/// Fetches the Animator on first use instead of in Awake.
	/// </summary>
	private LazyComponent<Animator> cachedAnimator = new LazyComponent<Animator>();
	/// <summary>
	/// Hashed once so each frame avoids string lookups.
	/// </summary>
	private readonly int warnName = Animator.StringToHash("Warn");

	public void UpdateGoingDown() 
	{
		if (transform.position.y < config.InteriorModuleConfig.ObservationHeight && normalPlayerScore.LandingType == LandingType.Bad )
		{
			SetWarningLight(true);
		}
		else
		{
			SetWarningLight(false);
		}
	}

	public void SetWarningLight(bool aIsActivated)
	{
		// The alarm sounds when the light comes on, not again while it stays on.
		bool wasActivated = cachedAnimator.Component(this).GetBool(warnName);
		cachedAnimator.Component(this).SetBool(warnName, aIsActivated);
		if (aIsActivated && !wasActivated)
		{
			MinigameAlignmentSounds.PlayAlarm();
		}
	}

	/// <summary>
	/// Called at the start and at the end of a descent, so the next descent's first warning plays
	/// the alarm again.
	/// </summary>
	public void Deactivate()
	{
		cachedAnimator.Component(this).SetBool(warnName, false);
	}
}
}

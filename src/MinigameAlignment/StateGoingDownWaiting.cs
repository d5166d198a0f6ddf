/*
 * Game state for the descent that waits for the player to correct the module's tilt. When the
 * angle is off, it spawns left and right tilt objectives and a countdown. Triggering one objective
 * switches to the matching tilt state, and running out of time switches to the automatic tilt
 * state. When the angle is perfect, a coroutine switches to the automatic state after a random
 * wait instead. A completed tilt section moves on to the state before landing. Leaving the state
 * destroys every objective the spawner tracks and hides the countdown.
 */
using BelmeZa;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace MinigameAlignment
{
	public class StateGoingDownWaiting : GameState
	{
		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private StateBeforeLanding beforeLandingState;

		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private StateTilt tiltAutomaticState;

		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private StateTilt tiltLeftState;

		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private StateTilt tiltRightState;

		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private CrosshairTooltip tooltip;

		[SerializeField]
		[SerializationOptions(AutoInject = true, RequireNotNull = true)]
		private TiltController tiltController;

		[SerializeField]
		[SerializationOptions(AutoInject = true, RequireNotNull = true)]
		private InteriorModuleWarningLight interiorModuleWarningLight;

		[SerializeField]
		[SerializationOptions(AutoInject = true, RequireNotNull = true)]
		private InteriorLunarModule interiorModule;

		[SerializeField]
		private LocalizableString instruction;

		[SerializeField]
		[SerializationOptions(AutoInject = true, RequireNotNull = true)]
		private ObjectiveSpawner spawner;


		[SerializeField]
		private float waitingTimeMin;

		[SerializeField]
		private float waitingTimeMax;

		[SerializeField]
		private Text timeoutText;

		[SerializeField]
		private float timeoutTime;

		private Target targetTiltLeft;
		private Target targetTiltRight;

		/// <summary>
		/// Stops a second wait coroutine from starting on later updates while the angle stays
		/// perfect. It is reset only on activation.
		/// </summary>
		private bool waitingForAutomaticState;

		private float timeoutToCheck;

		public override void OnActivate(Optional<GameState> lastState)
		{
			gameObject.SetActive(true);
			waitingForAutomaticState = false;
			targetTiltLeft = null;
			targetTiltRight = null;

			// Targets and countdown are created only when the angle is off; otherwise they stay
			// null until the angle drifts off during the update.
			if (tiltController.IsPerfectAngle == false)
			{
				SpawnTiltTargets();
			}

			interiorModuleWarningLight.SetWarningLight(tiltController.IsDangerZone);
		}

		public override void OnDeactivate()
		{
			spawner.DestroyObjectives();

			gameObject.SetActive(false);
			timeoutText.enabled = false;

			tooltip.SetText(string.Empty);
		}

		public override void UpdateSelectedState(Minigame minigame)
		{
			interiorModule.UpdateGoingDown();
			// The branches are checked in priority order. A completed tilt section wins over
			// everything, and a perfect angle skips the target and timeout checks for that frame.
			if (tiltController.IsTiltSectionCompleted)
			{
				tiltController.ResetTiltController();
				minigame.ChangeState(beforeLandingState, false);
			}
			else if (tiltController.IsPerfectAngle)
			{
				if (waitingForAutomaticState == false)
				{
					waitingForAutomaticState = true;
					StartCoroutine(WaitingToAutomaticState(minigame));
				}
			}
			else if (targetTiltLeft == null)
			{
				SpawnTiltTargets();
			}
			else if (targetTiltLeft.IsDone)
			{
				minigame.ChangeState(tiltLeftState, false);
			}
			else if (targetTiltRight.IsDone)
			{
				minigame.ChangeState(tiltRightState, false);
			}
			else if (SetTimeDisplay())
			{
				minigame.ChangeState(tiltAutomaticState, false);
			}
		}

		private void SpawnTiltTargets()
		{
			tooltip.SetText(instruction.LocalizedString);

			targetTiltLeft = spawner.SpawnTiltLeftObjective();
			targetTiltRight = spawner.SpawnTiltRightObjective();

			// The deadline is an absolute game time, so the countdown restarts every time targets
			// are spawned.
			timeoutToCheck = Time.time + timeoutTime;
			SetTimeDisplay();
			timeoutText.enabled = true;
		}

		private bool SetTimeDisplay()
		{
			var timeLeft = timeoutToCheck - Time.time;
			if (timeLeft <= 0)
			{
				timeoutText.enabled = false;
				return true;
			}

			var seconds = Mathf.Floor(timeLeft);
			// The second field is hundredths of a second. With 3.456 seconds left, seconds is 3
			// and floor(45.6) is 45, shown as 03:45.
			var micro = Mathf.Floor((timeLeft - seconds) * 100);

			timeoutText.text = GetDoubleDigit(seconds) + ":" + GetDoubleDigit(micro);
			return false;
		}

		private string GetDoubleDigit(float aNumber)
		{
			// Pads single-digit values with a leading zero, so 7 becomes 07 while 12 stays 12.
			if (aNumber < 10)
			{
				return "0" + aNumber.ToString();
			}
			else
			{
				return aNumber.ToString();
			}
		}

		private IEnumerator WaitingToAutomaticState(Minigame minigame)
		{
			float waitingTime = UnityEngine.Random.Range(waitingTimeMin, waitingTimeMax);
			// Once started, the wait is not cancelled by a later change of angle. Deactivating
			// this object when the state is left stops the coroutine.
			yield return new WaitForSeconds(waitingTime);
			minigame.ChangeState(tiltAutomaticState, false);
		}

		public override EnvironnementState EnvironnementState
		{
			get { return EnvironnementState.GoingDown; }
		}
	}
}

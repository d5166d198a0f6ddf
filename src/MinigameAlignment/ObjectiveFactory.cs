/*
 * Builds objective targets by copying one of two template targets, then attaches a trigger
 * activity that ties the copy to one of five scene trigger objectives. Callers first create a bare
 * target with CreateInsideTarget or CreateOutisdeTarget, then pass it to one of the
 * Create...Objective methods, as ObjectiveSpawner does. Start deactivates both templates, so only
 * the copies show during play.
 */
using BelmeZa;
using UnityEngine;

namespace MinigameAlignment
{
	public class ObjectiveFactory : UnityBehaviour
	{
		[SerializeField]
		[SerializationOptions(AutoInject = true, RequireNotNull = true)]
		private Target insideTargetPrefab;

		[SerializeField]
		[SerializationOptions(AutoInject = true, RequireNotNull = true)]
		private Target outsideTargetPrefab;

		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private TriggerObjective minigameStartTrigger;

		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private TriggerObjective enterShutterTrigger;

		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private TriggerObjective putFlagTrigger;

		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private TriggerObjective tiltLeftObjective;

		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private TriggerObjective tiltRightObjective;

		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private AlignmentMinigameConfig minigameConfig;

		public Target CreateInsideTarget()
		{
			return CreateTarget(insideTargetPrefab);
		}

		public Target CreateOutisdeTarget()
		{
			return CreateTarget(outsideTargetPrefab);
		}

		/// <summary>
		/// The copy takes the template's parent, scale, position and rotation, so it appears where
		/// the template sits in the scene.
		/// </summary>
		private Target CreateTarget(Target aTargetPrefab)
		{
			Target target = aTargetPrefab.gameObject.Instantiate<Target>();
			// Activation is done explicitly because Start deactivates the template, and a copy of
			// an inactive object would otherwise stay hidden.
			target.gameObject.SetActive(true);
			// Position and rotation are assigned after reparenting, so they end up as the
			// template's world values whatever the parent's transform is.
			target.gameObject.transform.SetParent(aTargetPrefab.gameObject.transform.parent);
			target.gameObject.transform.localScale = aTargetPrefab.transform.localScale;
			target.gameObject.transform.position = aTargetPrefab.transform.position;
			target.gameObject.transform.rotation = aTargetPrefab.transform.rotation;

			return target;
		}

		public void CreateStartStateTriggerTarget(Target target)
		{
			// All five trigger methods build the same TriggerConfig. They differ only in which
			// trigger objective the new TriggerTarget is tied to.
			TriggerConfig config = new TriggerConfig(0, 1e9f);
			target.SetActivity(new TriggerTarget(target, minigameStartTrigger, config));
		}

		public void CreateEnterShutterTriggerTarget(Target target)
		{
			TriggerConfig config = new TriggerConfig(0, 1e9f);
			target.SetActivity(new TriggerTarget(target, enterShutterTrigger, config));
		}

		public void CreateFlagObjective(Target target)
		{
			TriggerConfig config = new TriggerConfig(0, 1e9f);
			target.SetActivity(new TriggerTarget(target, putFlagTrigger, config));
		}

		public void CreateTiltLeftObjective(Target target)
		{
			TriggerConfig config = new TriggerConfig(0, 1e9f);
			target.SetActivity(new TriggerTarget(target, tiltLeftObjective, config));
		}

		public void CreateTiltRightObjective(Target target)
		{
			TriggerConfig config = new TriggerConfig(0, 1e9f);
			target.SetActivity(new TriggerTarget(target, tiltRightObjective, config));
		}

		private void Start()
		{
			insideTargetPrefab.gameObject.SetActive(false);
			outsideTargetPrefab.gameObject.SetActive(false);
		}
	}
}

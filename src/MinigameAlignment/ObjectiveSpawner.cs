/*
 * Spawns the minigame's objective targets by pairing a factory-made target with its matching
 * trigger activity. It records every spawned target so DestroyObjectives can remove them together.
 * Targets build up in the list across spawn calls until DestroyObjectives runs.
 */
using BelmeZa;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MinigameAlignment
{
	public class ObjectiveSpawner : UnityBehaviour
	{
		[SerializeField]
		[SerializationOptions(AutoInject = true, RequireNotNull = true)]
		private ObjectiveFactory factory;

		private List<Target> listTarget = new List<Target>();


		public Target SpawnMinigameStartObjective()
		{
			Target target = factory.CreateInsideTarget();

			Image image = target.gameObject.GetComponent<Image>();
			// Only the start objective hides its Image, if it has one, so that target is not drawn
			// while its trigger activity is still attached.
			if(image != null)
			{
				image.enabled = false;
			}

			factory.CreateStartStateTriggerTarget(target);

			listTarget.Add(target);
			return target;
		}

		public Target SpawnEnterShutterObjective()
		{
			Target target = factory.CreateOutisdeTarget();
			factory.CreateEnterShutterTriggerTarget(target);
			listTarget.Add(target);
			return target;
		}

		public Target SpawnFlagObjective()
		{
			Target target = factory.CreateOutisdeTarget();
			factory.CreateFlagObjective(target);
			listTarget.Add(target);
			return target;
		}

		public Target SpawnTiltLeftObjective()
		{
			Target target = factory.CreateInsideTarget();
			factory.CreateTiltLeftObjective(target);
			listTarget.Add(target);
			return target;
		}

		public Target SpawnTiltRightObjective()
		{
			Target target = factory.CreateInsideTarget();
			factory.CreateTiltRightObjective(target);
			listTarget.Add(target);
			return target;
		}

		public void DestroyObjectives()
		{
			foreach (var target in listTarget)
			{
				UnityEngine.Object.Destroy(target.gameObject);
			}

			// Clearing after destroying stops the list from holding references to destroyed
			// objects on the next call.
			listTarget.Clear();
		}
	}
}

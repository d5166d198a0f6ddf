/*
 * Groups bodies under one main body and tracks the selected group in a static field shared by all
 * groups. SelectGroup raises the unselected event on the previous group and the selected event on
 * this one, only when the selection changes. Destroying any group clears the shared selection.
 */
using System;
using System.Collections.Generic;
using BelmeZa;
using JetBrains.Annotations;
using UnityEngine;

namespace SolarSystem
{
	public class CelestialBodySelectionGroup : MonoBehaviour
	{
		public event Action<CelestialBodySelectionGroup> OnGroupWasSelected;
		public event Action<CelestialBodySelectionGroup> OnGroupWasUnselected;

		[SerializeField, SerializationOptions(RequireNotNull = true)]
		private List<CelestialBody> bodies;

		[SerializeField, SerializationOptions(RequireNotNull = true)]
		private CelestialBody mainBody;

		private static Optional<CelestialBodySelectionGroup> currentGroup;

		public CelestialBody MainBody
		{
			get { return mainBody; }
		}

		public bool IsWithinGroup(CelestialBody body)
		{
			// A linear search by reference, so the main body counts as a member only if it is also
			// in the list.
			for (int i = 0; i < bodies.Count; ++i)
			{
				if (bodies[i] == body)
				{
					return true;
				}
			}

			return false;
		}

		public List<CelestialBody> BodiesInGroup()
		{
			// Returns the serialized list itself, so any change a caller makes alters the group.
			return bodies;
		}

		[UsedImplicitly]
		private void OnDestroy()
		{
			currentGroup = Optional.Empty<CelestialBodySelectionGroup>();
		}

		public void SelectGroup()
		{
			if(currentGroup.HasValue && currentGroup.Value != this)
			{
				currentGroup.Value.OnGroupWasUnselected.SafeInvoke(currentGroup.Value);
			}

			if (currentGroup.Value != this)
			{
				OnGroupWasSelected.SafeInvoke(this);
				currentGroup = new Optional<CelestialBodySelectionGroup>(this);
			}
		}
	}
}

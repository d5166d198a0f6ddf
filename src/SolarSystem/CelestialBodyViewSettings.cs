/*
 * Plain serialized flags that control selectability and when a body's orbit is drawn.
 */
using System;
using UnityEngine;

namespace SolarSystem
{
	[Serializable]
	public class CelestialBodyViewSettings
	{
		public bool IsNeverSelectable;

		public bool OrbitVisibleInOverview;


		public bool OrbitVisibleWhenGroupSelected;
	}
}

/*
 * Serialized orbital values for one body, exposed read-only. The FormerlySerializedAs attributes
 * make data saved under the older field names load into the renamed fields, so removing them would
 * drop those values from existing assets.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

namespace SolarSystem
{
	[Serializable]
	public class CelestialOrbitalSettings
	{
		[SerializeField]
		private float axialTiltDegrees;

		[FormerlySerializedAs("axialRotationPeriodHours")]
		[SerializeField]
		private Hours lengthOfDayHours;

		[SerializeField]
		private double eccentricity;

		[SerializeField, FormerlySerializedAs("orbitTimeDays")]
		private Days lengthOfYearDays;


		[FormerlySerializedAs("orbitAngleDegrees")]
		[SerializeField]
		private float orbitInclination;

		[SerializeField]
		private bool addParentAxialRotation;

		[SerializeField]
		private float orbitYaw;

		public float AxialTiltDegrees
		{
			get { return axialTiltDegrees; }
		}

		/// <summary>
		/// The property keeps its older name while it reads the lengthOfDayHours field.
		/// </summary>
		public Hours AxialRotationPeriodHours
		{
			get { return lengthOfDayHours; }
		}

		public float Eccentricity
		{
			// The value is stored as a double but returned as a float, so any precision beyond
			// float is lost on read.
			get { return (float) eccentricity; }
		}

		public Days LengthOfYearDays
		{
			get { return lengthOfYearDays; }
		}

		public float OrbitInclination
		{
			get { return orbitInclination; }
		}

		public bool AddParentAxialRotation
		{
			get { return addParentAxialRotation; }
		}

		public float OrbitYaw
		{
			get { return orbitYaw; }
		}
	}
}

/*
 * Serializable settings for KDSelection: an on/off switch, a dot threshold, and the query
 * distance, whose default of 700 equals CelestialSphere.RADIUS. It also holds a runtime
 * ExtraRotation that CelestialSphere rewrites on each rotation update.
 */
using System;
using UnityEngine;

[Serializable]
public class KdSelectionSettings
{
	[SerializeField]
	private bool useThisAlgorithm;

	[SerializeField]
	private float minSelectionDot = 0.95f;

	[SerializeField]
	private float selectionDistance = 700f;

	public Quaternion ExtraRotation { get; set; }

	public bool UseThisAlgorithm
	{
		get
		{
			return this.useThisAlgorithm;
		}
		set
		{
			this.useThisAlgorithm = value;
		}
	}

	public float MinSelectionDot
	{
		get
		{
			return this.minSelectionDot;
		}
	}

	public float SelectionDistance
	{
		get
		{
			return this.selectionDistance;
		}
	}
}

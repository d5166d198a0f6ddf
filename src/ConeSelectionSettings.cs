/*
 * Serializable inspector settings for cone selection: an on/off switch that code can also set, a
 * minimum dot threshold between aim and target direction that Selector.MinSelectionDot exposes,
 * and a maximum distance.
 */
using System;
using UnityEngine;

[Serializable]
public class ConeSelectionSettings
{
	[SerializeField]
	private bool useThisAlgorithm;

	[SerializeField]
	private float minSelectionDot = 0.95f;
	
	[SerializeField]
	private float maxDistance = 10000f;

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

	public float MaxDistance
	{
		get
		{
			return this.maxDistance;
		}
	}
}

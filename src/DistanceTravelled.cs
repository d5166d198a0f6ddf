/*
 * Computes the horizontal distance a projectile launched from height y0 travels before falling
 * back to height zero.
 */
using UnityEngine;

public struct DistanceTravelled
{
	public float v;
	public float g;
	public float theta;
	public float y0;

	public float CalculateDistance () {
		float thetaRad = theta * Mathf.Deg2Rad;
		float x = v * Mathf.Cos (thetaRad) / g * (v * Mathf.Sin (thetaRad) + Mathf.Pow (Mathf.Pow (v * Mathf.Sin (thetaRad), 2) + 2 * g * y0, 0.5f));
		return x;
	}
}

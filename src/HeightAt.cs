/*
 * Gives a projectile's height at horizontal distance x, for launch speed v and angle theta in
 * degrees.
 */
using UnityEngine;

public struct HeightAt
{
	public float y0;
	public float x;
	public float theta;
	public float g;
	public float v;

	public float CalculateHeight ()
	{
		float thetaRad = theta * Mathf.Deg2Rad;
		float y = y0 + x * Mathf.Tan (thetaRad) - g * Mathf.Pow (x, 2) / (2 * Mathf.Pow (v * Mathf.Cos (thetaRad), 2));
		return y;
	}
}

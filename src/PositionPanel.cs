/*
 * Maps a world position onto a flat panel. The point becomes a fraction between two world corner
 * transforms along x and y, and those fractions place it between two panel corner transforms in
 * local space. The world point and the world corners are first rotated by extraWorldRotation, so
 * the fractions are measured in that rotated frame.
 */
using BelmeZa;
using MinigameGravity;
using UnityEngine;

public class PositionPanel : UnityBehaviour
{
	[SerializeField]
	[SerializationOptions(RequireNotNull = true)]
	private Transform worldTopRight;

	[SerializeField]
	[SerializationOptions(RequireNotNull = true)]
	private Transform worldBottomLeft;

	[SerializeField]
	[SerializationOptions(RequireNotNull = true)]
	private Transform panelTopRight;

	[SerializeField]
	[SerializationOptions(RequireNotNull = true)]
	private Transform panelBottomLeft;

	[SerializeField]
	private Vector3 extraWorldRotation;

	public Vector3 WorldPositionToLocal(Vector3 world)
	{
		float lerpX = LerpWorldX(world);
		float lerpY = LerpWorldY(world);

		return PanelPosition(lerpX, lerpY);
	}

	private Vector3 PanelPosition(float lerpX, float lerpY)
	{
		float topTR = panelTopRight.transform.localPosition.x;
		float topBL = panelBottomLeft.transform.localPosition.x;
		GravityMath.SwapMinMax(ref topTR, ref topBL);

		float rightT = panelTopRight.transform.localPosition.y;
		float rightP = panelBottomLeft.transform.localPosition.y;
		GravityMath.SwapMinMax(ref rightT, ref rightP);

		// Mathf.Lerp clamps its factor to 0..1, so world points outside the corners land on the
		// panel's edge.
		float x = Mathf.Lerp(topTR, topBL, lerpX);
		float y = Mathf.Lerp(rightT, rightP, lerpY);

		// z is taken from the bottom-left panel corner, so every result shares that corner's local
		// depth.
		return new Vector3(x, y, panelBottomLeft.transform.localPosition.z);
	}

	private float LerpWorldX(Vector3 world)
	{
		Quaternion rotation = Quaternion.Euler(extraWorldRotation);
		world = rotation * world;

		Vector3 unrotTr = rotation * worldTopRight.transform.position;
		Vector3 unrotBl = rotation * worldBottomLeft.transform.position;

		float topTR = unrotTr.x;
		float topBL = unrotBl.x;
		GravityMath.SwapMinMax(ref topTR, ref topBL);

		// Example, if the pair stays 0 and 10 after SwapMinMax: world x 2.5 gives (2.5 - 0) / (10
		// - 0) = 0.25, a quarter of the way along.
		float lerpX = (world.x - topTR) / (topBL - topTR);
		return lerpX;
	}

	private float LerpWorldY(Vector3 world)
	{
		Quaternion rotation = Quaternion.Euler(extraWorldRotation);
		world = rotation * world;

		Vector3 unrotTr = rotation * worldTopRight.transform.position;
		Vector3 unrotBl = rotation * worldBottomLeft.transform.position;

		float rightT = unrotTr.y;
		float rightP = unrotBl.y;
		GravityMath.SwapMinMax(ref rightT, ref rightP);

		float lerpY = (world.y - rightT) / (rightP - rightT);
		return lerpY;
	}
}

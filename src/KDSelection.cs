/*
 * Picks a selectable by nearest-neighbour search. Every selectable's position is stored in a
 * three-dimensional KD tree, and the selector's facing, turned by the settings' extra rotation,
 * becomes a query point SelectionDistance ahead. The closest stored point is returned only if it
 * lies within the selector's dot threshold. The tree is built when the instance is constructed,
 * from the selector's Selectables at that moment, so new selectables only become searchable after
 * Selector recreates its algorithms.
 */
using System;
using System.Collections.Generic;
using KDTree;
using UnityEngine;
using Object = UnityEngine.Object;

public class KDSelection : SelectionAlgorithm
{
	private KdSelectionSettings settings;

	private KDTree<Selectable> kdTree;

	private double[] pointArray = new double[3];

	public KDSelection(Selector selector, KdSelectionSettings settings)
	{
		this.settings = settings;
		this.RebuildTree(selector);
	}

	private Quaternion RaycastRotation(Selector selector)
	{
		return this.settings.ExtraRotation * selector.transform.rotation;
	}

	public Optional<Selectable> SelectBest(Selector selector)
	{
		if (!selector.KdSettings.UseThisAlgorithm)
		{
			return default(Optional<Selectable>);
		}

		this.InitializeTree(selector);
		// The query point is where the rotated forward ray reaches SelectionDistance; with the
		// default 700 and an identity extra rotation, facing straight along +Z gives (0, 0, 700).
		Vector3 vector = this.RaycastRotation(selector) * Vector3.forward * this.settings.SelectionDistance;
		
		this.pointArray[0] = (double)vector.x;
		this.pointArray[1] = (double)vector.y;
		this.pointArray[2] = (double)vector.z;
		
		// Only the single closest point is requested; if the tree has no points, MoveNext fails
		// and the method falls through to the empty result.
		NearestNeighbour<Selectable> nearestNeighbour = this.kdTree.NearestNeighbors(this.pointArray, 1, -1);
		
		if (nearestNeighbour.MoveNext())
		{
			Selectable current = nearestNeighbour.Current;
			if (this.AcceptableDot(selector, current))
			{
				return new Optional<Selectable>(current);
			}
		}

		return default(Optional<Selectable>);
	}

	public bool Useable(Selector selector)
	{
		return selector.KdSettings.UseThisAlgorithm;
	}

	public void UpdateAlgorithm(Selector selector)
	{
	}

	private bool AcceptableDot(Selector selector, Selectable best)
	{
		// The check uses the selector's own forward and position, without the extra rotation, and
		// its threshold comes from Selector.MinSelectionDot, which reads the cone settings rather
		// than this algorithm's settings.
		Vector3 rhs = selector.transform.rotation * Vector3.forward;
		
		Vector3 lhs = best.Position - selector.transform.position;
		lhs.Normalize();
		
		float num = Vector3.Dot(rhs, lhs);
		// The comparison is strict: with 0.95, a candidate 18 degrees off-axis (cos about 0.951)
		// passes and one 20 degrees off (cos about 0.940) fails.
		if (num > selector.MinSelectionDot)
		{
			return true;
		}

		return false;
	}

	private void InitializeTree(Selector selector)
	{
		if (this.kdTree == null)
		{
			this.RebuildTree(selector);
		}
	}

	private void RebuildTree(Selector selector)
	{
		this.kdTree = new KDTree<Selectable>(3);
		List<Selectable> selectables = selector.Selectables;
		foreach (Selectable current in selectables)
		{
			Vector3 position = current.Position;
			this.kdTree.AddPoint(new double[] { position.x, position.y, position.z }, current);
		}
	}
}

/*
 * Makes its UI graphic reject every raycast, so pointer events pass through it.
 */
using UnityEngine;

namespace BelmeZa
{
	public class GraphicIgnoreRaycast : UnityBehaviour, ICanvasRaycastFilter
	{
		public virtual bool IsRaycastLocationValid(Vector2 aScreenPoint, Camera aEventCamera)
		{
			return false;
		}
	}
}

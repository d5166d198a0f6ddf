/*
 * Spins the object each frame by m_RotationValue degrees per second about its local axes.
 */
using BelmeZa;
using UnityEngine;

namespace VrMenu
{
	public class AutoRotate : UnityBehaviour
	{
		public Vector3 m_RotationValue;

		private void Update()
		{
			transform.Rotate(m_RotationValue * Time.deltaTime);
		}
	}
}

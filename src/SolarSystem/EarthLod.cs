/*
 * Switches between low-detail and high-detail object sets by the distance from this object to the
 * main camera. Closer than lodDistance0 shows the high set, and farther shows the low set.
 * currentLod starts at -1, so the first frame applies a set, and later frames toggle only when the
 * level changes. At exactly lodDistance0 neither branch runs, so the last state stays.
 */
using BelmeZa;
using UnityEngine;

namespace SolarSystem
{
	public class EarthLod : UnityBehaviour
	{
		[SerializeField]
		private GameObject[] lowLod;

		[SerializeField]
		private GameObject[] hiLod;

		[SerializeField]
		private float lodDistance0;

		private int currentLod = -1;

		private void Update()
		{
			float distance = Vector3.Distance(transform.position, Camera.main.transform.position);
			Lod0(distance);
			Lod1(distance);
		}

		private void Lod0(float distance)
		{
			if(distance < lodDistance0 && currentLod != 0)
			{
				currentLod = 0;
				SetLodState(lowLod, false);
				SetLodState(hiLod, true);
			}
		}

		private void Lod1(float distance)
		{
			if (distance > lodDistance0 && currentLod != 1)
			{
				currentLod = 1;
				SetLodState(lowLod, true);
				SetLodState(hiLod, false);
			}
		}

		private void SetLodState(GameObject[] array, bool state)
		{
			for (int i = 0; i < array.Length; ++i)
			{
				array[i].SetActive(state);
			}
		}
	}
}

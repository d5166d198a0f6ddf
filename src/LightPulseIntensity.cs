/*
 * Ramps the intensity of the Light on the same object up and down between minValue and maxValue at
 * speed units per second.
 */
using UnityEngine;

public class LightPulseIntensity : MonoBehaviour
{
	[SerializeField]
	private float speed = 0;

	[SerializeField]
	private float minValue = 0, maxValue = 0;

	Light lightToUpdate;

	float multiplier = 1;

	void Start()
	{
		lightToUpdate = GetComponent<Light>();
	}

	void Update()
	{
		// The step is applied before the bound check, so intensity can overshoot a bound by up to
		// one frame's step before the direction flips.
		lightToUpdate.intensity += (multiplier * speed) * Time.deltaTime;

		if (multiplier < 0)
		{
			if (lightToUpdate.intensity <= minValue)
			{
				multiplier = 1;
			}
		}
		else
		{
			if (lightToUpdate.intensity >= maxValue)
			{
				multiplier = -1;
			}
		}
	}
}

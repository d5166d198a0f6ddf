/*
 * Blinks a light and a UI image together by toggling both on and off at a rate set by frequency.
 */
using UnityEngine;
using UnityEngine.UI;

public class LightPulse : MonoBehaviour
{
	[SerializeField]
	private float frequency = 0;

	[SerializeField]
	private Light lightToUpdate = null;

	[SerializeField]
	private Image imageToUpdate = null;

	float currentValue = 1;

	bool isEnabled = true;
    
    void Update()
    {
		currentValue += Time.deltaTime;

		// A full on-off cycle holds two toggles, so each state lasts 1 / (2 * frequency) seconds.
		// For example, frequency 2 gives a toggle every 0.25 s. A frequency of 0 makes the
		// threshold infinite, so nothing ever toggles.
		if (currentValue >= (1 / (frequency * 2)))
		{
			currentValue = 0;
			isEnabled = !isEnabled;

			lightToUpdate.enabled = isEnabled;
			imageToUpdate.enabled = isEnabled;
		}
    }
}

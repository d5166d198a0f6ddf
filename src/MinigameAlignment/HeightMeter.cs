/*
 * Shows the tracked transform's world height as text, with one decimal place.
 */
namespace MinigameAlignment
{
using BelmeZa;
using UnityEngine;
using UnityEngine.UI;

public class HeightMeter : UnityBehaviour
{
	[SerializeField]
	[SerializationOptions(RequireNotNull = true)]
	private Text text;
	[SerializeField]
	[SerializationOptions(RequireNotNull = true)]
	private Transform heightTransform;

	void Update()
	{
		var position = heightTransform.transform.position;
		// Mathf.Clamp raises values below 0 to 0 first, so negative heights read 0 and positive
		// ones pass unchanged.
		var value = Mathf.Clamp(position.y, 0, position.y);
		// The "n1" format depends on the current culture; for example, 1234.56 reads "1,234.6"
		// under an English culture.
		text.text = value.ToString("n1");
	}
}
}

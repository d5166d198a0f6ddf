/*
 * Fades a UI Text by changing its colour's alpha. The text's GameObject is active only while the
 * alpha is above zero.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fading
{
	public class TextFader : Fader
	{
		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private Text text;
		public override void SetFloat(float newAlpha)
		{
			bool shouldBeActive = newAlpha > 0;
			// Each write happens only when the value actually changes, which avoids redundant
			// activation and colour assignments on every frame.
			if (shouldBeActive != text.gameObject.activeSelf)
			{
				text.gameObject.SetActive(shouldBeActive);
			}

			if (text.color.a != newAlpha)
			{
				text.color = new Color(text.color.r, text.color.g, text.color.b, newAlpha);
			}
		}

		public override float GetFloat()
		{
			return text.color.a;
		}
	}
}

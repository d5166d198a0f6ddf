/*
 * Maps a button type to a display state: Mute is On while global volume is above zero and Off
 * otherwise, and every other type is Normal.
 */
using UnityEngine;

namespace Plate
{
	public class ButtonStateResolver : MonoBehaviour
	{
		public virtual ButtonStateType GetState(ButtonType buttonType)
		{
			switch (buttonType)
			{
				case ButtonType.Mute:
					if (AudioListener.volume > 0f)
					{
						return ButtonStateType.On;
					}
					return ButtonStateType.Off;
				default:
					return ButtonStateType.Normal;
			}
		}
	}
}

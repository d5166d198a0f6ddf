/*
 * Per-button icon table: each IconRoleItem pairs a sprite with a button state, and IconMapItem
 * returns the first sprite listed for a requested state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Plate
{
	[Serializable]
	public class IconRoleItem
	{
		public Sprite Icon;

		public ButtonStateType State;
	}

	[Serializable]
	public class IconMapItem
	{
		public ButtonType Type;

		public List<IconRoleItem> RoleItem = new List<IconRoleItem>();

		public Sprite GetSpriteForRole(ButtonStateType state)
		{
			for (int i = 0; i < RoleItem.Count; i++)
			{
				if (RoleItem[i].State == state)
				{
					var returnSprite = RoleItem[i].Icon;

					// A missing entry and an entry without a sprite both return null and log an
					// error, except for Gap buttons, which stay silent.
					if (returnSprite == null)
					{
						LogSpriteNull(state);
					}
					return returnSprite;

				}
			}
			LogSpriteNull(state);
			return null;
		}

		private void LogSpriteNull(ButtonStateType state)
		{
			if (Type != ButtonType.Gap)
			{
				Debug.LogError("Icon of type : " + Type + ", with role " + state + " has no sprite associated");
			}
		}
	}
}

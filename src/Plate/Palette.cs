/*
 * ScriptableObject holding button sprites, a colour block and an icon map. GetIconSprite finds the
 * first map entry for a button type and asks it for the sprite of a state, logging and returning
 * null when no entry exists. A context-menu command adds an entry with one empty role for each
 * ButtonType value missing from the map.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Plate
{
	public class Palette : ScriptableObject
	{
		[SerializeField]
		private List<Sprite> buttonSprites;

		public List<Sprite> ButtonSprites { get { return buttonSprites; } }

		public ColorBlock ButtonColors { get { return buttonColors; } }

		[SerializeField]
		private List<IconMapItem> iconMap;

		[SerializeField]
		private ColorBlock buttonColors;

		public Sprite GetIconSprite(ButtonType buttonType, ButtonStateType stateType)
		{
			for (var i = 0; i < iconMap.Count; i++)
			{
				if (iconMap[i].Type == buttonType)
				{
					return iconMap[i].GetSpriteForRole(stateType);
				}
			}
			Debug.Log("Missing sprite for button type " + buttonType);
			return null;
		}

		[ContextMenu("PopulatePalette")]
		private void Populate()
		{
			foreach (ButtonType buttonType in Enum.GetValues(typeof(ButtonType)))
			{
				var enumValue = buttonType;
				if (iconMap.Exists(x => x.Type == enumValue))
				{
					continue;
				}
				var iconMapItem = new IconMapItem { Type = enumValue };
				var roleItem = new IconRoleItem();
				iconMapItem.RoleItem.Add(roleItem);
				iconMap.Add(iconMapItem);
			}
		}
	}
}

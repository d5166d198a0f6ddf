/*
 * Pairs button types with localizable strings and answers the lookups that supply hover text. A
 * context-menu helper fills in missing entries.
 */
using System;
using System.Collections.Generic;
using BelmeZa;
using UnityEngine;

namespace Plate
{
	public class PlateButtonLocalization : ScriptableObject
	{
		[Serializable]
		public struct LocalizationItem
		{
			[SerializeField]
			public LocalizableString localizableString;

			[SerializeField]
			public ButtonType ButtonType;
		}

		[SerializeField]
		private List<LocalizationItem> items;

		/// <summary>
		/// Linear search that returns the first match; an unlisted type logs a message and yields
		/// an empty string.
		/// </summary>
		public string GetStringForButton(ButtonType buttonType)
		{

			for (int i = 0; i < items.Count; i++)
			{
				if (items[i].ButtonType == buttonType)
				{
					return items[i].localizableString.LocalizedString;
				}
			}
			Debug.Log("Could not find localizable string for button type " + buttonType);
			return string.Empty;
		}

		[ContextMenu("PopulatePalette")]
		private void Populate()
		{
			// Adds one empty entry for each enum value not yet listed, so repeated runs never
			// duplicate entries.
			foreach (ButtonType type in Enum.GetValues(typeof(ButtonType)))
			{
				ButtonType enumValue = type;
				if (!items.Exists(x => x.ButtonType == enumValue))
				{
					items.Add(new LocalizationItem
					{
						ButtonType = enumValue
					});
				}
			}
		}
	}
}

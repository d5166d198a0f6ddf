/*
 * Lays a flat list of button entries out as pages of PlateUi.QtyButtonPerPage entries. It maps a
 * page-relative index to a ButtonType and toggles enabled state by type.
 */
using System;
using System.Collections.Generic;
using BelmeZa;
using UnityEngine;

namespace Plate
{
	public class Template : ScriptableObject
	{
		[Serializable]
		public class ButtonItem
		{
			public bool Enabled;
			public ButtonType Type;
		}


		[SerializeField]
		private List<ButtonItem> buttonMap;

		/// <summary>
		/// Counts chunks of six that hold at least one enabled entry. For example, 14 entries give
		/// chunks starting at 0, 6 and 12, which is 3 pages if each chunk has an enabled entry.
		/// </summary>
		public int MaxNumPages
		{
			get
			{
				int pages = 0;
				for (int i = 0; i < buttonMap.Count; i += PlateUi.QtyButtonPerPage)
				{
					if (PageHasOneActiveButton(i))
					{
						++pages;
					}
				}
				return pages;
			}
		}

		private bool PageHasOneActiveButton(int pageIndex)
		{
			bool hasActiveButton = false;
			// The last chunk may be short; in that example, entries 12 and 13 are its only
			// members.
			int maxPageIndex = Mathf.Min(pageIndex + PlateUi.QtyButtonPerPage, buttonMap.Count);
			for (int i = pageIndex; i < maxPageIndex; i++)
			{
				if (buttonMap[i].Enabled)
				{
					hasActiveButton = true;
				}
			}
			return hasActiveButton;
		}

		public ButtonType GetButtonType(int index, int page)
		{
			int buttonIndex = index + page * PlateUi.QtyButtonPerPage;
			if (buttonIndex < 0 || buttonIndex >= buttonMap.Count)
			{
				return ButtonType.None;
			}
			return buttonMap[buttonIndex].Type;
		}

		public void EnableButton(ButtonType type, bool isEnabled)
		{
			for (int i = 0; i < buttonMap.Count; i++)
			{
				if (buttonMap[i].Type == type) { buttonMap[i].Enabled = isEnabled; }
			}
		}

		/// <summary>
		/// Reads the first entry of that type, while EnableButton sets all entries of that type. An
		/// unlisted type counts as disabled.
		/// </summary>
		public bool IsButtonEnabled(ButtonType type)
		{
			for (int i = 0; i < buttonMap.Count; i++)
			{
				if (buttonMap[i].Type == type) { return buttonMap[i].Enabled; }
			}

			return false;
		}
	}
}

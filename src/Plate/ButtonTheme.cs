/*
 * Serializable look for one button: sprite, colours, interactability (default true) and icon.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Plate
{
	[Serializable]
	public class ButtonTheme
	{
		public Sprite Sprite;

		public ColorBlock Colors;

		public bool IsInteractable = true;

		public Sprite IconSprite;
	}
}

/*
 * Serializable lookup tables that build a target colour from a colour type plus a separate alpha
 * type. Each lookup takes the first matching list entry by linear search and throws
 * ArgumentException when a type has no entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MinigameAlignment
{
	[Serializable]
	public class TargetColors
	{
		[SerializeField]
		private List<TargetColor> colors;
		[SerializeField]
		private List<TargetAlpha> alphas;

		private Color GetColor(TargetColorType type)
		{
			for (int i = 0; i < colors.Count; ++i)
			{
				if (colors[i].colorType == type)
				{
					return colors[i].color;
				}
			}
			throw new ArgumentException("Invalid color type");
		}
		private float GetAlpha(TargetAlphaType type)
		{
			for (int i = 0; i < alphas.Count; ++i)
			{
				if (alphas[i].alphaType == type)
				{
					return alphas[i].alpha;
				}
			}
			throw new ArgumentException("Invalid alpha type");
		}

		public Color CreateColor(TargetColorType colorType, TargetAlphaType alphaType)
		{
			Color color = GetColor(colorType);
			float alpha = GetAlpha(alphaType);
			// The stored colour's own alpha is discarded; only the alpha table decides opacity.
			color.a = alpha;
			return color;
		}
	}
}

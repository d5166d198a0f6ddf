// The colour and alpha levels a Target blends to, as entries of TargetColors' tables.
using System;
using UnityEngine;

namespace MinigameAlignment
{
	public enum TargetColorType
	{
		Normal,
		Good
	}

	public enum TargetAlphaType
	{
		Transparent,
		AlmostTransparent,
		SemiTransparent,
		Solid
	}

	[Serializable]
	public class TargetColor
	{
		public TargetColorType colorType;
		public Color color;
	}

	[Serializable]
	public class TargetAlpha
	{
		public TargetAlphaType alphaType;
		public float alpha;
	}
}

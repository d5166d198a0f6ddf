/*
 * Lets enum values name a screen layer through an attribute, and an extension method resolves that
 * name to a ScreenManager layer.
 */
namespace BelmeZa
{
	using UnityEngine;
	using System;
	using AllalorTools;



	public class EScreenLayerAttribute : System.Attribute
	{
		public EScreenLayerAttribute(string aLayerName)
		{
			m_Layer = aLayerName;
		}

		public string m_Layer;

	}
	public static class EScreenLayerUtil
	{
		public static ScreenManager.Layer ToScreenLayer(this System.Enum aEnumeration)
		{
			EScreenLayerAttribute lAttribute = EnumUtil.GetAttribute<EScreenLayerAttribute>(aEnumeration);
			// Returns null when the enum value has no layer attribute or no ScreenManager instance
			// exists yet.
			if (ScreenManager.IsInstantiated && lAttribute != null)
			{
				return ScreenManager.Instance.GetLayerByName (lAttribute.m_Layer);
			}
			return null;
		}
	}


}

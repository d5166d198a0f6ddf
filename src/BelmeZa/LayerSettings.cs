/*
 * Holds serializable per-layer settings (id, name and input flags) in a list on a
 * ScriptableObject, so the layers can be saved and edited as an asset.
 */
namespace BelmeZa
{
	using System.Collections.Generic;
	using UnityEngine;

	[System.Serializable]
	public class LayerInfos
	{
		public int		m_LayerID;

		/// <summary>
		/// ID is marked obsolete and returns the same value as LayerId.
		/// </summary>
		[System.Obsolete("Use 'LayerId' instead")]
		public int		ID { get { return this.m_LayerID; } }
		public int		LayerId { get { return this.m_LayerID; } }

		/// <summary>
		/// New instances start with an empty name and both input flags set to true.
		/// </summary>
		public string	m_LayerName			= string.Empty;
		public bool		m_InputOnTopOnly	= true;
		public bool		m_BlockInputs		= true;

		public LayerInfos(int aLayerId)
		{
			this.m_LayerID = aLayerId;
		}
	}

	// Screen layer settings asset that holds the list of all layers
	public class LayerSettings : ScriptableObject
	{
		public List<LayerInfos> m_Layers = new List<LayerInfos> ();
	}
}

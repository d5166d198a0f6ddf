/*
 * Scene component exposing the assigned GlobalConfiguration asset's distances as read-only
 * properties. Each access reads the asset again, so edits to the asset show immediately.
 */
using BelmeZa;
using UnityEngine;

namespace MinigameAssembly
{
	public class MinigameConfiguration : UnityBehaviour
	{
		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private GlobalConfiguration globalConfig;

		public float ModuleSocketDistance
		{
			get
			{
				return globalConfig.ModuleSocketDistance;
			}
		}
		public float ConnectorSocketDistance
		{
			get
			{
				return globalConfig.ConnectorSocketDistance;
			}
		}
		public float ConnectionViewpointDistance
		{
			get
			{
				return globalConfig.ConnectionViewpointDistance;
			}
		}
	}
}

/*
 * ScriptableObject asset holding shared assembly distance settings.
 */
using UnityEngine;

namespace MinigameAssembly
{
	public class GlobalConfiguration : ScriptableObject
	{
		public float ModuleSocketDistance;
		public float ConnectorSocketDistance;
		public float ConnectionViewpointDistance;
	}
}

/*
 * When Vuforia is enabled, puts the mask material into every material slot of this object's
 * Renderer and keeps the slot count.
 */
using UnityEngine;

namespace Vuforia
{
	public class MaskOutBehaviour : MaskOutAbstractBehaviour
	{
		#region MONOBEHAVIOUR_METHODS

		void Start()
		{
			if (VuforiaRuntimeUtilities.IsVuforiaEnabled())
			{
				Renderer renderer = GetComponent<Renderer>();
				int materialCount = renderer.materials.Length;
				
				if (materialCount == 1)
				{
					renderer.sharedMaterial = maskMaterial;
				}
				else
				{
					// One array entry per existing slot, each set to the same maskMaterial.
					Material[] materials = new Material[materialCount];
					for (int i = 0; i < materialCount; ++i)
					{
						materials[i] = maskMaterial;
					}
					
					renderer.sharedMaterials = materials;
				}
			}
		}
		#endregion MONOBEHAVIOUR_METHODS
	}
}

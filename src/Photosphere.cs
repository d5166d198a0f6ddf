/*
 * Swaps the photosphere material's texture, unloading assets no longer referenced, and sets its
 * yaw while keeping the current X and Z angles.
 */
using BelmeZa;
using UnityEngine;

public class Photosphere : UnityBehaviour {

    [SerializationOptions (RequireNotNull = true)]
	[SerializeField] private Material photosphere;

	public void SetTexture(Texture texture)
	{
		photosphere.mainTexture = texture;
		Resources.UnloadUnusedAssets();
	}

	public void SetRotation(float rotation)
	{
		transform.rotation = Quaternion.Euler(transform.eulerAngles.x, rotation, transform.eulerAngles.z);
	}
}

/*
 * Fades a mesh's material from transparent to opaque once, starting at alpha 0 on Start. Each
 * frame it raises alpha by speed until it reaches 1, then stops updating.
 */
using UnityEngine;

public class MoonFlagAlpha : MonoBehaviour 
{
    [SerializeField]
    [SerializationOptions(RequireNotNull=true)]
    private MeshRenderer meshRenderer;

    [SerializeField]
    private float speed;
	
    private bool needToUpdate;

    void Start()
    {
        SetAlpha(0);
        needToUpdate = true;
    }

	void Update () 
    {
	    if(needToUpdate == true)
        {
            float alpha = GetAlpha();

            // The step is per frame, not scaled by time, so the fade length depends on frame rate.
            // For example, speed 0.02 takes 50 frames. A speed of 0 or less never finishes.
            alpha = alpha + speed;
            // Capping at 1 makes the last frame land exactly on opaque, which also ends the
            // updates.
            alpha = Mathf.Min(alpha, 1);

            if(alpha >= 1)
            {
                needToUpdate = false;
            }

            SetAlpha(alpha);
        }
	}

    private void SetAlpha(float aValue)
    {
        Material material = meshRenderer.material;
        Color color = material.color;
        color.a = aValue;
        material.color = color;
        meshRenderer.material = material;
    }

    private float GetAlpha()
    {
        return meshRenderer.material.color.a;
    }
}

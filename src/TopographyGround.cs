/*
 * Applies the material the Topographies asset gives for a planet type to objectToChange's
 * renderer.
 */
using BelmeZa;
using UnityEngine;

public class TopographyGround : UnityBehaviour
{
    [SerializeField]
    private GameObject objectToChange;

    [SerializeField]
    private Topographies topographies;

    public void SetMaterial(PlanetType planetType)
    {
        Material topographyMaterial = topographies.GetMaterial(planetType);
        objectToChange.renderer.material = topographyMaterial;
    }
}

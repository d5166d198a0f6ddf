/*
 * Asset mapping planet types to ground materials. GetMaterial returns the first matching entry's
 * material; when none matches, it logs an error and falls back to defaultMaterial rather than
 * returning null.
 */
using System.Collections.Generic;
using UnityEngine;

public class Topographies : ScriptableObject
{
    [System.Serializable]
    public struct TopographyItem
    {
        public PlanetType PlanetType;
        public Material Material;
    }

    [SerializeField]
    private List<TopographyItem> items;

    [SerializeField]
    private Material defaultMaterial;

    public Material GetMaterial(PlanetType planetType)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].PlanetType == planetType)
            {
                return items[i].Material;
            }
        }
        Debug.LogError("Could not find topography for planet " + planetType);
        return defaultMaterial;
    }
}

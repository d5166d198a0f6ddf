/*
 * Serializes one on/off flag edited in the inspector; the property reads and writes the field
 * directly, with no checks or events.
 */
using System;
using UnityEngine;

/// <summary>
/// Inspector settings for collider selection.
/// </summary>
[Serializable]
public class ColliderSelectionSettings
{
    [SerializeField]
    private bool useThisAlgorithm;

    public bool UseThisAlgorithm
    {
        get
        {
            return this.useThisAlgorithm;
        }
        set
        {
            this.useThisAlgorithm = value;
        }
    }
}

/*
 * Holds information panel data set on a ScriptableObject asset and exposes it read-only.
 */
using UnityEngine;

public class ExaminableModelSettings : ScriptableObject
{
    [SerializeField]
    InformationPanelData informationPanelData;
    public InformationPanelData PanelData
    {
        get { return informationPanelData; }
    }
}

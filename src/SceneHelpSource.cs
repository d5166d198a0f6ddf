/*
 * Help source that is always usable: it hands out its serialized panel data and starts its
 * first-time help check in Start. It forwards the panel data to that check every frame so the
 * delayed automatic display can happen.
 */
using BelmeZa;
using UnityEngine;

public class SceneHelpSource : UnityBehaviour, InformationPanelDataContainer, HelpSource
{
    [SerializeField]
    private InformationPanelData panelData;

    [SerializeField]
    private FirstTimeHelp firstTimeHelp;

    public InformationPanelData InformationPanelData
    {
        get { return panelData; }
    }

    public bool IsHelpUsable
    {
        get { return true; }
    }

    public string Key
    {
        get { return firstTimeHelp == null ? null : firstTimeHelp.Key; }
    }

    private void Update()
    {
        firstTimeHelp.Update(panelData);
    }

    void Start()
    {
        firstTimeHelp.OnHelpBecameUsable();
    }

    
}

/*
 * Help source whose usability is switched from outside. Every time IsHelpUsable is set to true,
 * even when it is already true, it asks its FirstTimeHelp to consider showing, and Update forwards
 * the panel data each frame for that delayed display.
 */
using BelmeZa;
using UnityEngine;

public class TogglableHelpSource : UnityBehaviour, InformationPanelDataContainer, HelpSource
{
    [SerializeField]
    private InformationPanelData panelData;

    [SerializeField]
    private FirstTimeHelp firstTimeHelp;

    private bool isHelpUsable;

    public InformationPanelData InformationPanelData
    {
        get { return panelData; }
    }

    public bool IsHelpUsable
    {
        get { return isHelpUsable; }
        set
        {
            if (value)
            {
                firstTimeHelp.OnHelpBecameUsable();
            }
            isHelpUsable = value;
        }
    }

    public string Key
    {
        get { return firstTimeHelp == null ? null : firstTimeHelp.Key; }
    }

    private void Update()
    {
        firstTimeHelp.Update(panelData);
    }
}

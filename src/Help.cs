/*
 * Shows help on demand: it picks an information panel marked for help and shows the first
 * HelpSource in the scene that reports itself usable, turned to the head object's current
 * rotation. It logs and returns when any piece is missing.
 */
using UnityEngine;

public class Help
{
    public static void ShowFirstActiveHelpSource()
    {
        var helpSources = new ObjectFinder<HelpSource>();
        var sourceEnumerator = helpSources.FindFromGameObjects();

        var informationPanels = Object.FindObjectsOfType<GenericInformationPanel>();

        if (informationPanels == null || informationPanels.Length == 0)
        {
            Debug.Log("Cannot display help without an info panel in the scene");
            return;
        }

        GenericInformationPanel panelToUse = null;
        // If several panels are marked, the last one in the returned array wins.
        for (int i = 0; i < informationPanels.Length; i++)
        {
            if (informationPanels[i].UseToDisplayHelp)
            {
                panelToUse = informationPanels[i];
            }
        }

        if (panelToUse == null)
        {
            Debug.Log("Could not find a suitable information panel to display help");
            return;
        }

        // Stops at the first usable source; its data is read through the
        // InformationPanelDataContainer cast.
        while (sourceEnumerator.MoveNext())
        {
            if (sourceEnumerator.Current.IsHelpUsable)
            {
                var cardboard = Object.FindObjectOfType<CardboardHead>();
                Vector3 rot = cardboard.transform.eulerAngles;

                panelToUse.Show(Quaternion.Euler(rot), (InformationPanelDataContainer)sourceEnumerator.Current, sourceEnumerator.Current.Key);
                return;
            }
        }
        Debug.Log("Could not find any help source to display");
    }
}

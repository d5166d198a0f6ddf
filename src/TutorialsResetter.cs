/*
 * Deletes the stored auto-show flag for every FirstTimeHelpKey value; each flag is stored under
 * the key name followed by _AutoShow.
 */
using System;
using FrimaTools.Annotations;

public class TutorialsResetter : BelmeZa.UnityBehaviour
{
    [UsedImplicitly]
    public void ResetTutorials()
    {
        foreach (FirstTimeHelp.FirstTimeHelpKey key in Enum.GetValues(typeof (FirstTimeHelp.FirstTimeHelpKey)))
        {
            PlayerPrefBool autoshow = new PlayerPrefBool(key + "_AutoShow");
            autoshow.Delete();
        }
    }

}

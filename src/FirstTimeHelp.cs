/*
 * Decides when a help panel opens by itself: OnHelpBecameUsable arms a request, and Update, called
 * each frame by the owning help source, waits framesShowDelay calls before showing the panel.
 */
using BelmeZa;
using UnityEngine;

[System.Serializable]
public class FirstTimeHelp
{
    [SerializeField]
    bool ShowFirstTime;
    [SerializeField]
    private int framesShowDelay = 1;

    private bool needToShowFirstTime;

    [SerializeField]
    FirstTimeHelpKey PlayerPrefKey;

    private bool hasBeenShownInScene;

    public enum FirstTimeHelpKey
    {
        CannonHelp,
        VrMenuHelpFirstTime,
        TutorialMinigameSequence,
        MuseumMenuTutorial,
        MuseumExamineTutorial,
        OverviewFirstTime,
        ObservationFirstTime,
        StarmapLocationSelect,
        StarmapObservationHelp,
        IssTourHelp,
        HeritageSectionSelectTutorial,
        HeritageImageSelectTutorial,
        LandingTutorial
    }

    public string Key
    {
        get { return PlayerPrefKey.ToString(); }
    }

    /// <summary>
    /// With framesShowDelay 1, the first call after arming drops it to 0 and the second call shows
    /// the panel; the counter is never reset.
    /// </summary>
    public void Update(InformationPanelData infoPanelData)
    {
        if (needToShowFirstTime)
        {
            if (framesShowDelay <= 0)
            {
                ShowPanel(infoPanelData);
                hasBeenShownInScene = true;
                needToShowFirstTime = false;
            }
            framesShowDelay--;
        }
    }

    /// <summary>
    /// Arms unless ShowFirstTime is off or the key is dismissed forever. It always arms while this
    /// instance hasn't shown the panel, and after that only if the pref still reads true. Arming
    /// saves the pref as false.
    /// </summary>
    public void OnHelpBecameUsable()
    {
        if (ShowFirstTime)
        {
            var showPanel = new PlayerPrefBool(Key);

            if (!GenericInformationPanel.IsDimissedForever(Key))
            {
                if (showPanel.ValueOrDefault(true) || !hasBeenShownInScene)
                {
                    showPanel.Save(false);
                    needToShowFirstTime = true;
                }
            }
        }
    }

    private void ShowPanel(InformationPanelData infoPanelData)
    {
        var panel = Object.FindObjectOfType<GenericInformationPanel>();
        var cardboard = Object.FindObjectOfType<CardboardHead>();

        panel.Show(cardboard.transform.rotation, infoPanelData, Key);
    }
}

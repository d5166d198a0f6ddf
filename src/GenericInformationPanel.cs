/*
 * Shows a world-space information panel with a title and paged content. It fades in or out every
 * frame according to whether the user asked for it and the data can be shown. Show stores the
 * data, feeds its content to a Pages object and raises ShowEvent. Pages then raises
 * ContentChanged, which fills the texts and notifies the arrow and page-dot components. While the
 * panel is shown, it can take over input so that the next input hides it. A per-key "don't show
 * again" choice is saved in player prefs when it hides.
 */
using System;
using System.Collections.Generic;
using BelmeZa;
using UnityEngine;
using UnityEngine.UI;

public class GenericInformationPanel : UnityBehaviour, Crosshair.CrosshairVisibility, InputOverrider
{
    /// <summary>
    /// Appended to a panel key to build the player pref name that stores whether that panel may
    /// auto-show.
    /// </summary>
    public const string AUTOSHOW_SUFFIX = "_AutoShow";

    [SerializeField]
    [SerializationOptions(AutoInject = true, RequireNotNull = true)]
    private CardboardSurrogate CardboardSurrogate;
    [SerializeField]
    [SerializationOptions(RequireNotNull = true)]
    private Fading.CanvasGroupFader fader;
    [SerializeField]
    [SerializationOptions(RequireNotNull = true)]
    private Text title;
    [SerializeField]
    [SerializationOptions(RequireNotNull = true)]
    private Text content;
    [SerializationOptions(RequireNotNull = true)]
    [SerializeField]
    private Toggle dontShowAgainCheckbox;
    [SerializeField]
    [SerializationOptions(RequireNotNull = true)]
    private Transform rotator;
    [SerializationOptions(RequireNotNull = true)]
    [SerializeField]
    private List<Crosshair.CrosshairUiHover> crosshairUiHovers;

    [SerializeField]
    private bool useToDisplayHelp = true;
    [SerializeField]
    private bool hideOnInput = true;
    /// <summary>
    /// Starts at the shared empty instance so IsShown and the title lookup have data before the
    /// first Show.
    /// </summary>
    private InformationPanelData panelData = InformationPanelData.NullState;
    private Pages pages = new Pages();

    public bool UseToDisplayHelp
    {
        get { return useToDisplayHelp; }
    }

    public event Action<ContentChangedArgs> ContentChanged;
    public event Action<ShowEventArgs> ShowEvent;

    public bool IsShown
    {
        get
        {
            // Both conditions are needed: the user must have asked for the panel, and the data
            // must be presentable.
            return panelData != null && UserDesiresPanel && panelData.DataIsPresentable;
        }
    }

    /// <summary>
    /// Example: 20 s after level load with time 3, this is true if the panel was last shown at 17 s
    /// or later.
    /// </summary>
    public bool WasShownInTimeInterval(float time)
    {
        return Time.timeSinceLevelLoad - time <= lastShownTime;
    }

    /// <summary>
    /// Any input taken over by this panel closes it, and an empty Optional is returned.
    /// </summary>
    Optional<InputOverrider> InputOverrider.OnInputOverride(InteractionInfo interactionInfo)
    {
        Hide();
        return new Optional<InputOverrider>();
    }
    bool InputOverrider.AllowCardboardInput
    {
        get { return true; }
    }

    Crosshair.CrosshairState Crosshair.CrosshairVisibility.CrosshairState
    {
        get
        {
            // The crosshair is hidden while any listed hover reports hovered, and visible
            // otherwise, including when the list is empty.
            bool isAnyCrosshairHovered = true;
            for (int i = 0; i < crosshairUiHovers.Count; i++)
            {
                if (crosshairUiHovers[i].IsHovered)
                {
                    isAnyCrosshairHovered = false;
                }
            }

            Crosshair.CrosshairState state;
            state = new Crosshair.CrosshairState()
            {
                IsCrosshairVisible = isAnyCrosshairHovered
            };
            return state;
        }
    }

    private bool UserDesiresPanel { get; set; }

    #region PlayerPref
    /// <summary>
    /// A missing pref defaults to auto-show true, so a key is dismissed only after false was saved.
    /// </summary>
    public static bool IsDimissedForever(string key)
    {
        return !new PlayerPrefBool(key + AUTOSHOW_SUFFIX)
            .ValueOrDefault(true);
    }
    #endregion

    public void SetPosition(Vector3 aPosition)
    {
        rotator.transform.position = aPosition;
    }

    public void Show(Quaternion lookRotation, InformationPanelData panelData, string key = null)
    {
        // The old desire is captured before changing it so InvokePanelShown can detect a real
        // transition.
        bool oldState = UserDesiresPanel;
        SetText(panelData);
        rotator.transform.rotation = lookRotation;
        UserDesiresPanel = true;
        if (hideOnInput)
        {
            // With hideOnInput, registers this panel with the scene's ViewerInteraction as an
            // overriding selectable; its OnInputOverride calls Hide.
            FindObjectOfType<ViewerInteraction>().AddOverridingSelectable(this);
        }
        
        playerPrefKey = key;
        // Without a key there is nothing to save, so the checkbox is hidden. With a key, it shows
        // the saved dismissal and is visible only if the data allows dismissing forever.
        if (string.IsNullOrEmpty(playerPrefKey))
        {
            dontShowAgainCheckbox.gameObject.SetActive(false);
        }
        else
        {
            dontShowAgainCheckbox.isOn = IsDimissedForever(playerPrefKey);
            dontShowAgainCheckbox.gameObject.SetActive(panelData.CanBeDismissedForever);
        }

        InvokePanelShown(oldState);
    }
    private void InvokePanelShown(bool oldState)
    {
        // Raises ShowEvent with State true only when the previous desire differs from the
        // resulting IsShown. Unpresentable data on a hidden panel raises nothing.
        if (oldState != IsShown)
        {
            ShowEventArgs args = new ShowEventArgs
            {
                State = true
            };
            FunctionUtil.SafeInvoke(ShowEvent, args);
        }
    }

    public void Show(Quaternion lookRotation, InformationPanelDataContainer dataContainer, string key = null)
    {
        Show(lookRotation, dataContainer.InformationPanelData, key);
    }

    public void Hide()
    {
        bool oldState = UserDesiresPanel;

        UserDesiresPanel = false;
        // The saved value is the inverse of the checkbox. Checked means the key will no longer
        // auto-show.
        new PlayerPrefBool(playerPrefKey + AUTOSHOW_SUFFIX)
            .Save(!dontShowAgainCheckbox.isOn);

        InvokePanelHidden(oldState);

    }
    private void InvokePanelHidden(bool oldState)
    {
        if (oldState != IsShown)
        {
            // A default ShowEventArgs is sent, which listeners read as a hide.
            FunctionUtil.SafeInvoke(ShowEvent, new ShowEventArgs());
        }
    }

    public void NextPage()
    {
        pages.NextPage();
    }

    public void PreviousPage()
    {
        pages.PreviousPage();
    }

    /// <summary>
    /// Runs every frame from Update, so the fade request is repeated while the shown state stays
    /// the same.
    /// </summary>
    private void UpdateState()
    {
        if (IsShown)
        {
            SetVisibility(true);
        }
        else
        {
            SetVisibility(false);
        }
    }

    private void SetVisibility(bool state)
    {
        if (state)
        {
            fader.FadeIn(FadeValues.Instance.InformationPanelFadeTime, null);
        }
        else
        {
            fader.FadeOut(FadeValues.Instance.InformationPanelFadeTime, null);
        }
    }

    private void SetText(InformationPanelData data)
    {
        // panelData is assigned before changing pages because PagesOnContentChanged reads
        // panelData.Title.
        panelData = data;
        pages.ChangeContentList(data.Content);
    }

    private float lastShownTime;
    void Update()
    {
        UpdateState();

        if (IsShown)
        {
            // Refreshed every frame while shown, which WasShownInTimeInterval compares against.
            lastShownTime = Time.timeSinceLevelLoad;
        }
    }
    void LateUpdate()
    {
        // Runs in LateUpdate so the panel takes the Cardboard position after this frame's Update
        // calls.
        FollowCardboard();
    }

    private void FollowCardboard()
    {
        transform.position = CardboardSurrogate.GetCardboardPosition();
    }

    void Start()
    {
        // The panel starts fully invisible rather than waiting for the first fade-out.
        fader.FadeOutInstantly();
        SoundBankLoader.LoadSingleBank(SoundBank.UISFX, null);
    }

    void Awake()
    {
        // Subscribed in Awake so that content changes from the first Show already update the
        // texts.
        pages.ContentChanged += PagesOnContentChanged;
    }

    private string playerPrefKey;
    private void PagesOnContentChanged(Pages pages)
    {
        title.text = panelData.Title;
        content.text = pages.Content;
        ContentChangedArgs args = new ContentChangedArgs
        {
            Pages = pages
        };
        FunctionUtil.SafeInvoke(ContentChanged, args);
    }
}

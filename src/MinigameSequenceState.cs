/*
 * Base for each stage of the sequence, holding the behaviour the stages share. ChangeModeState is
 * a mode state machine that toggles the plate, hides the reticle for movies and triggers screen
 * transitions. Each stage subscribes to the transition's fade events between OnStart and OnStop,
 * loads and unloads its movie, and shows help, win and fail panels. By default a finished movie
 * hands control to NextState. After a win or fail panel, a trigger press switches to the NONE
 * mode, whose fade-out unloads the movie and loads the museum scene.
 */
using System.Collections;
using UnityEngine;
using BelmeZa;

/// <summary>
/// Base class for each stage of the sequences
/// </summary>
public abstract class MinigameSequenceState : UnityBehaviour
{
    [SerializationOptions(RequireNotNull = true, AutoInject = true)][SerializeField] protected MinigameSequence m_Sequence;

    /// <summary>
    /// Set by MinigameSequence.ChangeState to the state that was current before this one;
    /// DestroyLastVideo uses it to unload that state's movie.
    /// </summary>
    protected MinigameSequenceState m_PrevState;
    /// <summary>
    /// The next game state when the game goes to this state in success
    /// </summary>
    [SerializationOptions(RequireNotNull = false)][SerializeField] protected MinigameSequenceState m_NextState; 
    [SerializationOptions(RequireNotNull = false)][SerializeField] private PadObject m_Target;
    /// <summary>
    /// Movie to launch when this stage become active 
    /// </summary>
    [SerializationOptions(RequireNotNull = true)][SerializeField] protected MoviePlayer m_Movie;
    [SerializationOptions(RequireNotNull = false)][SerializeField] protected TogglableHelpSource m_Help;
    [SerializationOptions(RequireNotNull = false)][SerializeField] protected TogglableHelpSource winPanel;
    [SerializationOptions(RequireNotNull = false)][SerializeField] protected TogglableHelpSource failPanel;
    [SerializationOptions(RequireNotNull = true)][SerializeField] private PointLight failureLight;
	[SerializationOptions(RequireNotNull = false)][SerializeField]public GenericInformationPanel m_InfoPanel;
    /// <summary>
    /// Resources path of the TextAsset that InitVideo loads into m_Movie.
    /// </summary>
    [SerializeField] private string m_MoviePath;

    protected ModeState m_ModeState;
    protected GameMode m_GameMode;

    protected bool IsMovieStarted;
    /// <summary>
    /// Set by ShowWinPanel and ShowFailPanel and cleared in OnStart; while it is true,
    /// UpdateGameState treats a trigger press as the request to leave.
    /// </summary>
    protected bool isWaitingForTrigger;
    protected bool isFeedbackDisplayed;

    public abstract void UpdateReticle();
    public abstract bool IsInterativeState();
    protected abstract IEnumerator SuccessState();

    public ModeState ModeState { get { return m_ModeState; } }
    public GameMode GameMode { get { return m_GameMode; } set { m_GameMode = value; } }
    public MinigameSequenceState NextState { get { return m_NextState; } }
    public MinigameSequenceState PrevState { get { return m_PrevState; } set { m_PrevState = value; } }
    public MoviePlayer Movie { get { return m_Movie; } }

    public void UpdateFakeMovie()
    {
        // A MovieCutPosition above zero stops playback once videoTime reaches it, while zero or
        // below lets the movie run to its end. For example, with a cut at 12, the first frame
        // where videoTime is 12 or more sets play to false.
        if (MonoSingleton<MinigameConfig>.Instance.MovieCutPosition > 0f && 
            Movie.videoTime >= MonoSingleton<MinigameConfig>.Instance.MovieCutPosition &&
            Movie.play)
        {
            Movie.play = false;
        }
    }

    protected void ShowReticle(bool aShow)
	{
		ShowArrow(aShow);
		m_Sequence.Recticle.gameObject.GetComponent<Crosshair.CrosshairAdapter>().FadeCrosshair(aShow);
	}

	protected void ShowArrow(bool aShow)
	{
		m_Sequence.Arrow.LeftFader.ShowImage(aShow);
		m_Sequence.Arrow.RightFader.ShowImage(aShow);
	}

    public virtual void ChangeModeState(ModeState aModeState)
    {
        // The plate is on in every mode except MOVIE_PLAYING. m_ModeState must be assigned before
        // UpdateTransitionDir runs, because that method reads the field.
        isFeedbackDisplayed = false;
        if (aModeState == ModeState.MOVIE_PLAYING)
        {
            ShowReticle(false);
        }

        m_Sequence.PlateAdapter.SetPlateState(aModeState != ModeState.MOVIE_PLAYING);
        m_ModeState = aModeState;
        UpdateTransitionDir(aModeState);
    }

    /// <summary>
    /// Only the entrance, movie and none modes, the ones SequenceTransition animates, start a
    /// screen transition; the argument is not read, only the new m_ModeState.
    /// </summary>
    protected void UpdateTransitionDir(ModeState aState)
    {
        if (m_ModeState == ModeState.MOVIE_PLAYING ||
            m_ModeState == ModeState.ENTRANCE ||
            m_ModeState == ModeState.NONE)
        {
            m_Sequence.Transition.Transition();
        }
    }

    public virtual MinigameAlignment.ArrowTarget Target
    {
        get
        {
            return m_Target;
        }
    }

    public virtual void FeedbackReticle()
    {
    }

    public virtual void OnStart()
    {
        // Each handler added here is removed in OnStop, so start and stop calls must stay paired
        // or a stopped state would keep receiving fade callbacks.
        m_Sequence.Transition.FadeInFinished += OnFadeInFinished;
        m_Sequence.Transition.FadeOutFinished += OnFadeOutFinished;
        IsMovieStarted = false;
        isWaitingForTrigger = false;
    }

    public virtual void OnStop()
    {
        m_Sequence.Transition.FadeInFinished -= OnFadeInFinished;
        m_Sequence.Transition.FadeOutFinished -= OnFadeOutFinished;
        if (m_Help != null)
        {
            m_Help.IsHelpUsable = false;
        }

        // An empty string skips localization in ShowTooltip and so clears the tooltip.
        ShowTooltip(string.Empty);
		if (m_InfoPanel != null)
		{
			m_InfoPanel.Hide();
		}
        MonoSingleton<MinigameSequence>.Instance.Arrow.RemoveTarget(this.Target);
    }

    protected virtual void OnFadeInFinished(ModeState aModeState)
    {
    }

    protected virtual void OnFadeOutFinished(ModeState aModeState)
    {
        // NONE is the mode reached after a trigger press on a win or fail panel; its fade-out ends
        // the sequence by unloading the movie and loading the museum scene.
        if (aModeState == ModeState.NONE)
        {
            Movie.Unload();
            LevelUtil.LoadLevel(ESceneMap.Value, EScene.Museum);
        }
    }

	public bool ShouldShowReticleEye()
	{
		// True only when the left arrow fader reports exactly 1.
		return m_Sequence.Arrow.LeftFader.GetFloat() == 1f;
	}

    public void InitVideo()
    {
        var movie = Resources.Load(m_MoviePath, typeof(TextAsset)) as TextAsset;
        m_Sequence.Movie.gameObject.SetActive(true);
        m_Movie.source = movie;
        // The new source is reloaded, then time and frame are rewound to 0 before play is set, so
        // the movie starts from its beginning.
        m_Movie.Reload();
        m_Movie.videoTime = 0;
        m_Movie.videoFrame = 0;
        // OnMovieFinished is removed again in DestroyVideo, which runs for this state when the
        // next state calls DestroyLastVideo or when this object is destroyed.
        m_Movie.OnStop += OnMovieFinished;
        m_Movie.play = true;

        IsMovieStarted = true;
        // Hands this state's player to the shared SequenceMovie object, which InitVideo activated
        // above.
        m_Sequence.Movie.MoviePlayer = m_Movie;
    }

    public void DestroyLastVideo()
    {
        // The shared movie object is hidden even when there is no previous state; InitVideo makes
        // it active again.
        if (PrevState != null)
        {
            PrevState.DestroyVideo();
        }
        
        m_Sequence.Movie.gameObject.SetActive(false);
    }

    private void DestroyVideo()
    {
        if (Movie != null)
        {
            Movie.OnStop -= OnMovieFinished;
            Movie.Unload();
            Movie.source = null;
        }

        // Runs even when Movie is null, so destroying a state always asks Unity to release assets
        // that are no longer referenced, such as the unloaded movie TextAsset.
        Resources.UnloadUnusedAssets();
    }

    public virtual void OnMovieFinished(MoviePlayerBase aMovie)
    {
        // By default, the end of the movie moves the sequence to m_NextState; RemoveBooster
        // overrides this to show its win panel instead.
        m_Sequence.ChangeState(NextState);
    }

    public virtual void UpdateTimerText()
	{
		// Stages without a timer blank the counter every frame; RemoveBooster overrides this to
		// show its countdown.
		m_Sequence.m_CounterText.text = string.Empty;
	}

    protected void StopMusic()
    {
        MonoSingleton<AudioManager>.Instance.StopMusic(0.0f);
    }

    protected void PlayMusic()
    {
        MonoSingleton<AudioManager>.Instance.PlayMusic(m_Sequence.GetComponent<AmbienceMusic>().Music.ToString(), 1.0f, 0.0f, 0.0f);
    }

    protected void PlaySound(ESoundsLaunchSequence sound)
    {
        MonoSingleton<AudioManager>.Instance.PlaySound(sound.ToString(), 1.0f, 0.0f, 0.0f);
    }

    protected void StopSound(ESoundsLaunchSequence sound)
    {
        MonoSingleton<AudioManager>.Instance.StopSound(sound.ToString());
    }

    protected IEnumerator ShowTemporaryTooltip(string aText, float aDelay, System.Action OnDone = null)
    {
        // Shows the localized text, waits aDelay seconds, runs OnDone if one was given, then
        // disables this state's help and clears the tooltip. m_Help must be assigned for any stage
        // that uses this.
        m_Sequence.CrosshairTooltip.SetText(Localization.Get(aText), Color.white);
        yield return new WaitForSeconds(aDelay);
        FunctionUtil.SafeInvoke(OnDone);
        m_Help.IsHelpUsable = false;
        m_Sequence.CrosshairTooltip.SetText(string.Empty);
    }

    protected void ShowTooltip(string text)
    {
        // Null or empty input is passed through without localization, which blanks the tooltip.
        string tooltip = string.IsNullOrEmpty(text) ? text : Localization.Get(text);
        m_Sequence.CrosshairTooltip.SetText(tooltip, Color.white);
    }

    protected override void OnDestroy()
    {
        DestroyVideo();
    }

	protected void ShowStateHelpForMoment()
    {
        // This runs only while the info panel is hidden. It briefly makes this state's help usable
        // and the sequence help unusable so ShowFirstActiveHelpSource picks this state's help,
        // then restores both flags at once. The coroutine hides the panel after StateHelpTimer
        // seconds.
        if (!m_InfoPanel.IsShown)
        {
            m_Help.IsHelpUsable = true;
            m_Sequence.SequenceHelp.IsHelpUsable = false;
            Help.ShowFirstActiveHelpSource();
            StartCoroutine(HideInfoPanelAfterWaiting());
            m_Help.IsHelpUsable = false;
            m_Sequence.SequenceHelp.IsHelpUsable = true;
        }
    }

	protected virtual IEnumerator HideInfoPanelAfterWaiting()
	{
		yield return new WaitForSeconds(MonoSingleton<MinigameConfig>.Instance.StateHelpTimer);
		m_InfoPanel.Hide();
	}

    public virtual void UpdateGameState()
    {
        // Cardboard.SDK.Triggered is the Cardboard trigger press. While a panel is pending, or a
        // subclass condition holds, the press clears the tooltip and switches to NONE, whose
        // fade-out returns to the museum.
        if (IsWaitingForTriggerToBackToMuseum() && Cardboard.SDK.Triggered)
        {
            ShowTooltip(string.Empty);
            ChangeModeState(ModeState.NONE);
        }
    }

    protected virtual bool IsWaitingForTriggerToBackToMuseum()
    {
        return isWaitingForTrigger;
    }

    protected void FailState()
    {
        // Flashes the failure light and plays the fail sound; the fail panel then sets
        // isWaitingForTrigger, so the next trigger press leaves for the museum.
        failureLight.Flash();
        PlaySound(ESoundsLaunchSequence.MiniGame_LaunchSequence_GameSFX_SequenceFail);
        ShowFailPanel();
    }

    protected void ShowWinPanel()
    {
        // Setting isWaitingForTrigger makes UpdateGameState treat the next trigger press as the
        // request to return to the museum.
        isWaitingForTrigger = true;
        winPanel.IsHelpUsable = true;
        Help.ShowFirstActiveHelpSource();
    }

    protected void ShowFailPanel()
    {
        isWaitingForTrigger = true;
        failPanel.IsHelpUsable = true;
        Help.ShowFirstActiveHelpSource();
    }
}

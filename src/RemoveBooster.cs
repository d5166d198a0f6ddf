/*
 * Runs the booster-removal stage. The player uses gaze and trigger to activate m_NbPadsToActivate
 * pads within timeToComplete seconds, starting with the pad that has id 0, and the pads are
 * shuffled and renumbered on every start and stop. The countdown begins only at the first
 * activation. Success plays feedback and then the movie, whose end shows the win panel. A timeout
 * shows the fail panel. After either panel, a trigger press returns to the museum.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BelmeZa;

public class RemoveBooster : MinigameSequenceState
{
    [SerializeField][SerializationOptions(RequireNotNull = true)] private int m_NbPadsToActivate = 6;
    [SerializeField][SerializationOptions(RequireNotNull = true)] private float timeToComplete = 30f;
    [SerializationOptions(RequireNotNull = true)][SerializeField] private List<RemoveBoosterPad> m_Pads;

	/// <summary>
	/// Number of pads activated so far, from 0 to m_NbPadsToActivate; it decides which pads are
	/// valid, when the timer runs and when the phase is complete.
	/// </summary>
	private int m_PadWaitingToBeTurnedOff;

    /// <summary>
    /// Seconds left, reset to timeToComplete in OnStart and OnStop; a value below zero means time
    /// is over.
    /// </summary>
    private float timer;

    private void Start()
    {
        m_GameMode = GameMode.REMOVE_BOOSTER;
    }

    private void InitializePads()
    {
        ShufflePads();

        // After shuffling, ids follow the new list order, so id 0, the first pad to activate,
        // lands on a random pad.
        for (int i = 0; i < m_Pads.Count; i++)
        {
            m_Pads[i].Initialize(i);
        }
    }

    protected override bool IsWaitingForTriggerToBackToMuseum()
    {
        return base.IsWaitingForTriggerToBackToMuseum() || TimeIsOver();
    }

	public override void UpdateGameState()
	{
		base.UpdateGameState();
		// Skipped once a panel is pending or time has run out, so no further pads can be
		// activated.
		if (!IsWaitingForTriggerToBackToMuseum())
		{
			UpdateTimer();

			var Object = m_Sequence.Selector.SelectBest();
			if (Object.HasValue && Cardboard.SDK.Triggered)
			{
				var pad = ((Component)Object.Value).gameObject.GetComponent<RemoveBoosterPad>();
				if (pad.IsWaitingToBeTurnedOff(m_PadWaitingToBeTurnedOff, m_NbPadsToActivate))
				{
                    // Must run before UpdatePadsInfomation increments the count, because the timer
                    // sound starts only while the count is still 0, on the first activation.
                    StartTimerSound();
					pad.Activate();
					UpdatePadsInfomation();
				}
			}			
		}
    }

    private void StartTimerSound()
    {
        if (m_PadWaitingToBeTurnedOff == 0)
        {
            MonoSingleton<AudioManager>.Instance.PlaySound("MiniGame_LaunchSequence_Ambiance_Phase3_Timer", 1.0f, 0.0f, 0.0f);
        }
    }

    private bool TimeIsOver()
    {
        return timer < 0;
    }

    private void UpdateTimer()
    {
        if (timer >= 0)
        {
            // The countdown waits for the first activation and pauses once all pads are done. The
            // fail branch fires only on the frame the timer first drops below zero, because
            // UpdateGameState skips UpdateTimer from then on.
            if (m_PadWaitingToBeTurnedOff > 0 && !IsPhaseCompleted())
            {
                timer -= Time.deltaTime;
            }
            
            if (TimeIsOver())
            {
                StopSound(ESoundsLaunchSequence.MiniGame_LaunchSequence_Ambiance_Phase3_Timer);
                PlaySound(ESoundsLaunchSequence.MiniGame_LaunchSequence_Ambiance_Phase3_TimerEnding);
                FailState();
            }
        }
    }

	private void UpdatePadsInfomation()
	{
        // The guard keeps the count from passing m_NbPadsToActivate; success starts on the
        // activation that makes the two equal.
        if (m_PadWaitingToBeTurnedOff < m_NbPadsToActivate)
		{
			++m_PadWaitingToBeTurnedOff;

			if (IsPhaseCompleted())
			{
				StartCoroutine(SuccessState());
			}
		}
	}

    private bool IsPhaseCompleted()
    {
        return m_PadWaitingToBeTurnedOff == m_NbPadsToActivate;
    }

	private IEnumerator FlashOnePad(int aId)
	{
		yield return StartCoroutine(m_Pads[aId].Flash(0.25f));
	}

	private IEnumerator FlashRestPads()
	{
		// Only the first m_NbPadsToActivate list entries, ids 0 to m_NbPadsToActivate minus 1,
		// blink, and pads already off are left alone. If the list held 8 pads with 6 to activate,
		// ids 6 and 7 would never blink.
		for(int i = 0; i < m_NbPadsToActivate; ++i)
		{
			if(!m_Pads[i].IsOff)
				m_Pads[i].light.enabled = true;
		}
		yield return new WaitForSeconds(0.25f);
		for(int i = 0; i < m_NbPadsToActivate; ++i)
		{
			if(!m_Pads[i].IsOff)
				m_Pads[i].light.enabled = false;
		}
		yield return new WaitForSeconds(0.25f);
	}

	private IEnumerator FlashPads()
	{
		// Loops until the phase is complete. Before the first activation only id 0 blinks; after
		// it, every unlit pad in range blinks. Each cycle lasts 0.5 seconds.
		while(m_PadWaitingToBeTurnedOff < m_NbPadsToActivate)
		{
			if(m_PadWaitingToBeTurnedOff == 0)
			{
				yield return StartCoroutine(FlashOnePad(m_PadWaitingToBeTurnedOff));
			}
			else
			{
				yield return StartCoroutine(FlashRestPads());
			}
		}
	}

	public override void OnStart()
	{
        base.OnStart();
        timer = timeToComplete;
        // ENTRANCE starts the entrance transition, and the rest of the setup continues in
        // OnFadeOutFinished when that fade-out reports ENTRANCE.
        ChangeModeState(ModeState.ENTRANCE);
        InitializePads();
		// Target is m_Pads[0], which after the shuffle is the pad carrying id 0.
		MonoSingleton<MinigameSequence>.Instance.Arrow.AddTarget(this.Target, -1f);

        StartCoroutine(FlashPads());
	}

    protected override void OnFadeOutFinished(ModeState aModeState)
    {
        base.OnFadeOutFinished(aModeState);

        if (aModeState == ModeState.ENTRANCE)
        {
            DestroyLastVideo();
            PlayMusic();

            // display help comment
            StartCoroutine(ShowTemporaryTooltip("SEQUENCE_TOOLTIP_PHASE3_START", MonoSingleton<MinigameConfig>.Instance.PhaseStartTooltipTimer, () =>
            {
                ShowStateHelpForMoment();
            }));
            
            ShowReticle(true);
        }
        else if (aModeState == ModeState.MOVIE_PLAYING)
        {
            // MOVIE_PLAYING is reached from SuccessState; the movie started here ends in
            // OnMovieFinished, which shows the win panel.
            InitVideo();
            StopMusic();
        }
    }

    private void ShufflePads()
    {
        // Fisher-Yates shuffle: each index i swaps with a random index from i to the last one,
        // since Random.Range with int arguments excludes the upper bound. This makes every order
        // equally likely.
        for (int i = 0; i < m_Pads.Count; i++)
        {
            RemoveBoosterPad temp = m_Pads[i];
            int randomIndex = Random.Range(i, m_Pads.Count);
            m_Pads[i] = m_Pads[randomIndex];
            m_Pads[randomIndex] = temp;
        }
    }

    public override bool IsInterativeState()
    {
        return true;
    }

    public override void OnStop()
    {
        base.OnStop();
        // Count, timer and pad order are reset so the stage is ready if entered again;
        // StopAllCoroutines ends FlashPads and any pending tooltip coroutine.
        timer = timeToComplete;
		m_PadWaitingToBeTurnedOff = 0;
        StopSound(ESoundsLaunchSequence.MiniGame_LaunchSequence_Ambiance_Phase3_Timer);
        StopAllCoroutines();
        InitializePads();
    }

    protected override IEnumerator SuccessState()
    {
        ChangeModeState(ModeState.FEEDBACK);

        StopSound(ESoundsLaunchSequence.MiniGame_LaunchSequence_Ambiance_Phase3_Timer);
        PlaySound(ESoundsLaunchSequence.MiniGame_LaunchSequence_GameSFX_Phase_Success);

        yield return StartCoroutine(ShowTemporaryTooltip("SEQUENCE_TOOLTIP_PHASE3_SUCCESS", 4f));

        ChangeModeState(ModeState.MOVIE_PLAYING);
    }

    public override MinigameAlignment.ArrowTarget Target
    {
        get
        {
            return m_Pads[0];
        }
    }

	public override void UpdateReticle()
	{
        // Reticle feedback applies only in modes up to MOVIE_PLAYING in enum order, and the eye
        // icon takes priority over the hover crosshair.
        if (this.ModeState <= ModeState.MOVIE_PLAYING)
		{
			if(ShouldShowReticleEye ())
			{
				m_Sequence.Recticle.SetCrosshairType(Crosshair.CrosshairType.Eye);
			}
            else if (CanObjectBeActivated(m_Sequence.Selector.SelectBest()))
			{
				m_Sequence.Recticle.SetCrosshairType(Crosshair.CrosshairType.CrosshairHover);
			}
			else
			{
				m_Sequence.Recticle.SetCrosshairType(Crosshair.CrosshairType.Crosshair);
			}
		}
	}

    private bool CanObjectBeActivated(Optional<Selectable> aSelectedObj)
    {
        bool shouldActivate = false;
        if (aSelectedObj.HasValue)
        {
            var pad = ((Component)aSelectedObj.Value).gameObject.GetComponent<RemoveBoosterPad>();
            shouldActivate = pad.IsWaitingToBeTurnedOff(m_PadWaitingToBeTurnedOff, m_NbPadsToActivate);
        }
        return shouldActivate;
    }

    public override void OnMovieFinished(MoviePlayerBase aMovie)
    {
        ShowWinPanel();
    }

    public override void UpdateTimerText()
	{
        // The cast truncates toward zero. For example, 9.7 shows as 09 in red, and a final value
        // of -0.3 also shows as 00.
        int seconds = (int)timer;
        m_Sequence.m_CounterText.text = string.Format("{0:00}", seconds);
        m_Sequence.m_CounterText.color = seconds < 10 ? Color.red : Color.white;
	}
}

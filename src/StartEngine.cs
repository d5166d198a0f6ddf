/*
 * A start-engine minigame in which pads must be activated in index order by gazing at them;
 * selection alone counts, with no trigger check. Each pad receives its index through Initialize,
 * and m_PadWaitingToBeTurnedOff holds the next expected index. FlashPads keeps flashing that pad
 * until all are done. Reaching the pad count runs SuccessState, which goes through FEEDBACK and a
 * tooltip to MOVIE_PLAYING. OnStop resets the pads and the counter.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using AdvancedInspector;
using CodeStage.AdvancedFPSCounter;
using DG.Tweening;
using BelmeZa;
using UnityEngine;
using UnityEngine.Assertions;

/// <summary>
/// Trigger each pad in a certain order to start engine
/// </summary>
public class StartEngine : MinigameSequenceState {

	[SerializeField]
	[SerializationOptions(RequireNotNull = true)]
	private List<StartEnginePad> m_EnginePads;

    private int m_PadWaitingToBeTurnedOff;
    /// <summary>
    /// The enumerator is kept so that HideTooltip can stop exactly this tooltip. InitializeState
    /// builds a new one each time, because an enumerator runs only once.
    /// </summary>
    private IEnumerator m_tooltipCoroutine;

    void Start() {
        m_GameMode = GameMode.START_ENGINE;
    }

    #region Event handling

    public override void OnStart() {
        base.OnStart();

        ChangeModeState(ModeState.ENTRANCE);
        InitializeState();

        MonoSingleton<MinigameSequence>.Instance.Arrow.AddTarget(Target);
    }

    void PrepareScene() {
        StartCoroutine(m_tooltipCoroutine);
        StartCoroutine("FlashPads");

        ShowReticle(true);
    }

    protected override void OnFadeOutFinished(ModeState aModeState) {
        base.OnFadeOutFinished(aModeState);

        if (aModeState == ModeState.ENTRANCE) {
            DestroyLastVideo();
            PlayMusic();
            PrepareScene();
        }
        else if (aModeState == ModeState.MOVIE_PLAYING) {
            InitVideo();
            StopMusic();
        }
    }

    #endregion


    public override void OnStop() {
        base.OnStop();

        StopAllCoroutines();
        InitializeState();
    }

    void InitializeState() {
        for (int i = 0; i < m_EnginePads.Count; i++) {
            m_EnginePads[i].Initialize(i);
        }

        m_PadWaitingToBeTurnedOff = 0;
        m_tooltipCoroutine = ShowTemporaryTooltip("SEQUENCE_TOOLTIP_PHASE1_START",
                                                  MonoSingleton<MinigameConfig>.Instance.PhaseStartTooltipTimer,
                                                  ShowStateHelpForMoment);
    }

    public IEnumerator FlashPads() {
        // The index is read again on each pass, so flashing moves to the next pad after each
        // activation and stops once all pads are done.
        while (m_PadWaitingToBeTurnedOff < m_EnginePads.Count) {
            yield return StartCoroutine(
                m_EnginePads[m_PadWaitingToBeTurnedOff].Flash(0.25f));
        }
    }

    public override void UpdateGameState() {
        base.UpdateGameState();

        Optional<Selectable> iObjectSelect = m_Sequence.Selector.SelectBest();

        if (iObjectSelect.HasValue) {
            StartEnginePad enginePad = ((Component)iObjectSelect.Value).GetComponent<StartEnginePad>();

            // Only the expected pad reacts; the first valid activation also ends the start tooltip
            // early.
            if (enginePad.IsWaitingToBeTurnedOff(m_PadWaitingToBeTurnedOff)) {
                if (m_PadWaitingToBeTurnedOff == 0) {
                    HideTooltip();
                }

                enginePad.Activate();
                UpdatePadsInfomation();
            }
        }
    }

    void HideTooltip() {
        StopCoroutine(m_tooltipCoroutine);
        ShowTooltip(string.Empty);
    }

    void UpdatePadsInfomation() {
        // condition added due to tracking issue (opening a new validation 
        // would count as press)
        if (m_PadWaitingToBeTurnedOff < m_EnginePads.Count) {
            m_PadWaitingToBeTurnedOff++;

            // With 4 pads, the fourth activation raises the counter to 4 and starts the success
            // sequence.
            if (m_PadWaitingToBeTurnedOff == m_EnginePads.Count) {
                StartCoroutine(SuccessState());
            }
        }
    }

    protected override IEnumerator SuccessState() {
        ChangeModeState(ModeState.FEEDBACK);
   
        PlaySound(ESoundsLaunchSequence.MiniGame_LaunchSequence_GameSFX_Phase_Success);
        yield return StartCoroutine(ShowTemporaryTooltip("SEQUENCE_TOOLTIP_PHASE1_SUCCESS", 4, null));

        ChangeModeState(ModeState.MOVIE_PLAYING);
    }

    public override bool IsInterativeState() {
        return true;
    }

    public override void UpdateReticle() {
        // The crosshair is updated only for mode states ordered at or before IN_GAME; later states
        // keep their current crosshair.
        if (ModeState <= ModeState.IN_GAME) {
            if (ShouldShowReticleEye()) {
                m_Sequence.Recticle.SetCrosshairType(Crosshair.CrosshairType.Eye);
            }
            else if (CanObjectBeActivated(m_Sequence.Selector.SelectBest())) {
                m_Sequence.Recticle.SetCrosshairType(Crosshair.CrosshairType.CrosshairHover);
            }
            else {
                m_Sequence.Recticle.SetCrosshairType(Crosshair.CrosshairType.Crosshair);
            }
        }
    }

    /// <summary>
    /// True only when a pad is selected and it is the pad expected next, matching the test in
    /// UpdateGameState.
    /// </summary>
    bool CanObjectBeActivated(Optional<Selectable> aSelectedObj) {
        bool canObjectBeActivated = false;

        if (aSelectedObj.HasValue) {
            StartEnginePad aSelected = ((Component)aSelectedObj.Value).GetComponent<StartEnginePad>();
            canObjectBeActivated = aSelected.IsWaitingToBeTurnedOff(m_PadWaitingToBeTurnedOff);
        }

        return canObjectBeActivated;
    }
}

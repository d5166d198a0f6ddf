/*
 * Runs a memory game over gazeable pads. At OnStart a random list of pad indices is drawn and cut
 * into consecutive sequences of InputNbInEachSequence entries. LearnSequence plays one sequence
 * back with a sound and a flash per pad, and the player must then repeat it with gaze plus the
 * Cardboard trigger. ChangeModeState drives the loop: LEARN_SEQUENCE starts playback, playback
 * ends in ENTER_SEQUENCE, and each trigger goes to FEEDBACK while GenerateSelection checks the
 * pad. A wrong pad removes one energy image and replays the current sequence until TryNumber
 * failures. Finishing the last of WinnerSequenceNb sequences leads to SuccessState and then
 * MOVIE_PLAYING.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using BelmeZa;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;
using AdvancedInspector;
using CodeStage.AdvancedFPSCounter;
using DG.Tweening;

namespace LaunchMinigame {
    /// <summary>
    /// Main class for the launch minigames
    /// </summary>
    public class Sequence : MinigameSequenceState {

        // Tableau contenant l'ordre de base des sequences, a randomiser
        int[] m_OrderInSequence;
        // Represente la sequence actuelle
        int m_CurrentSequenceId;
        // Permet de savoir si la selection est correcte
        bool m_RightSelection = false;
        // Element du minijeu
        [SerializationOptions(RequireNotNull = true)]
        [SerializeField]
        private List<TakeoffPad> m_Pads = new List<TakeoffPad>();
        /// <summary>
        /// One image per try; DecrementEnergy hides them from the highest index down, so the list
        /// needs at least TryNumber entries.
        /// </summary>
        [SerializationOptions(RequireNotNull = true)]
        [SerializeField]
        private List<Image> m_Energy = new List<Image>();
        // random number generator
        System.Random m_rand = new System.Random();
        // Current index sur la sequence que le joueur doit jouer
        int m_currentPadId;
        // Compteur qui monte lorsqu'un joueur se trompe
        int failCount = 0;

        // Son associe a chaque pad
        readonly ESoundsLaunchSequence[] PadsSounds = new ESoundsLaunchSequence[]{ 
            ESoundsLaunchSequence.MiniGame_LaunchSequence_GameSFX_Phase2_ButtonTone1,
            ESoundsLaunchSequence.MiniGame_LaunchSequence_GameSFX_Phase2_ButtonTone2,
            ESoundsLaunchSequence.MiniGame_LaunchSequence_GameSFX_Phase2_ButtonTone3,
            ESoundsLaunchSequence.MiniGame_LaunchSequence_GameSFX_Phase2_ButtonTone4,
            ESoundsLaunchSequence.MiniGame_LaunchSequence_GameSFX_Phase2_ButtonTone5
        };

        #region Initialisation des données

        /// <summary>
        /// The order array is allocated once from the config product, and FillSequence later writes
        /// exactly that many entries, so the config values must match between Start and each
        /// OnStart.
        /// </summary>
        void Start() {
            m_GameMode = GameMode.TAKEOFF;
            m_OrderInSequence = new int[InputNumberInAllSequence()];

            InitializePads();
        }

        /// <summary>
        /// Tones are assigned by list position, so the pad list must not hold more pads than the
        /// five tones in PadsSounds.
        /// </summary>
        void InitializePads() {
            for (int i = 0; i < m_Pads.Count; i++) {
                m_Pads[i].Sound = PadsSounds[i];
            }
        }

        #endregion


        /// <summary>
        /// Total inputs across all sequences; for example, 4 inputs per sequence and 3 winning
        /// sequences give 12 entries in m_OrderInSequence.
        /// </summary>
        int InputNumberInAllSequence() {
            return MonoSingleton<SequenceConfig>.Instance.InputNbInEachSequence *
            MonoSingleton<SequenceConfig>.Instance.WinnerSequenceNb;
        }

        #region Event Handling

        /// <summary>
        /// Once the entrance fade-in completes, the tutorial state follows.
        /// </summary>
        protected override void OnFadeInFinished(ModeState aModeState) {
            base.OnFadeInFinished(aModeState);

            if (aModeState == ModeState.ENTRANCE) {
                ChangeModeState(ModeState.SHOWING_TUTORIAL);
            }
        }

        /// <summary>
        /// After the entrance fade-out, the old video is removed, music starts, and the start
        /// tooltip runs for PhaseStartTooltipTimer before handing over to ShowStateHelpForMoment.
        /// </summary>
        protected override void OnFadeOutFinished(ModeState aModeState) {
            base.OnFadeOutFinished(aModeState);

            if (aModeState == ModeState.ENTRANCE) {
                DestroyLastVideo();
                PlayMusic();

                StartCoroutine(
                    ShowTemporaryTooltip("SEQUENCE_TOOLTIP_PHASE2_START",
                                         MonoSingleton<MinigameConfig>.Instance.PhaseStartTooltipTimer,
                                         ShowStateHelpForMoment)
                );

                ShowReticle(true);

            } else if (aModeState == ModeState.MOVIE_PLAYING) {
                // Fading out into the movie starts the video, stops the music and hides every
                // energy image.
                InitVideo();
                StopMusic();
                EnableAllEnergy(false);
            }
        }

        #endregion


        void EnableAllEnergy(bool aEnable) {
            for (int i = 0; i < m_Energy.Count; i++) {
                m_Energy[i].gameObject.SetActive(aEnable);
            }
        }

        void DisableEnergy(int aIdx) {
            m_Energy[aIdx].gameObject.SetActive(false);
        }


        #region Overrides

        /// <summary>
        /// Every start resets the counters and draws a fresh random order before entering ENTRANCE,
        /// so replays get new sequences.
        /// </summary>
        public override void OnStart() {
            base.OnStart();

            ResetSequences();

            MonoSingleton<MinigameSequence>.Instance.Arrow.AddTarget(Target);
            ChangeModeState(ModeState.ENTRANCE);
        }

        /// <summary>
        /// Stopping all coroutines also ends any running playback or selection feedback before the
        /// energy images are hidden.
        /// </summary>
        public override void OnStop() {
            base.OnStop();

            StopAllCoroutines();
            EnableAllEnergy(false);
        }

        #endregion


        /// <summary>
        /// Restores all energy images, because earlier failures hid some of them.
        /// </summary>
        void ResetSequences() {
            m_CurrentSequenceId = 0;
            m_currentPadId = 0;
            failCount = 0;

            FillSequence();

            EnableAllEnergy(true);
        }

        /// <summary>
        /// Rewinds the cursor to the first input of the current sequence so the whole sequence is
        /// shown again; the empty-energy check repeats the one FailSequence makes.
        /// </summary>
        void RetrySequence() {
            if (!EnergyIsEmpty()) {
                m_currentPadId = FirstPadIdOfSequence();

                ChangeModeState(ModeState.LEARN_SEQUENCE);
            }
        }

        /// <summary>
        /// With 4 inputs per sequence, sequence 2 starts at index 8.
        /// </summary>
        int FirstPadIdOfSequence() {
            return m_CurrentSequenceId * MonoSingleton<SequenceConfig>.Instance.InputNbInEachSequence;
        }

        /// <summary>
        /// The last input of the current sequence, for example index 11 for sequence 2 with 4 inputs.
        /// </summary>
        int LastPadIdOfSequence() {
            return (m_CurrentSequenceId + 1) * MonoSingleton<SequenceConfig>.Instance.InputNbInEachSequence - 1;
        }

        /// <summary>
        /// Advances only while a later sequence exists; on the last one nothing happens here, and
        /// SucceedSequence routes that case to SuccessState instead.
        /// </summary>
        void GotoNextSequence() {
            if (m_CurrentSequenceId < MonoSingleton<SequenceConfig>.Instance.WinnerSequenceNb - 1) {
                m_CurrentSequenceId++;

                ChangeModeState(ModeState.LEARN_SEQUENCE);
            }
        }

        /// <summary>
        /// Playback leaves the cursor one past the last input, so it must be rewound before the
        /// player's inputs are checked.
        /// </summary>
        void InitEnterSequence() {
            m_currentPadId = FirstPadIdOfSequence();
        }

        bool IsOusideZone() {
            return ShouldShowReticleEye();
        }

        /// <summary>
        /// Feedback is drawn once, and the isFeedbackDisplayed flag blocks further calls; it shows
        /// a positive crosshair after a right pad and a negative one otherwise, each for one unit
        /// of time.
        /// </summary>
        public override void FeedbackReticle() {
            if (!isFeedbackDisplayed) {
                if (m_RightSelection) {
                    m_Sequence.Recticle.SetTemporaryCrosshairType(Crosshair.CrosshairType.PositiveFeedback, 1);
                }
                else {
                    m_Sequence.Recticle.SetTemporaryCrosshairType(Crosshair.CrosshairType.NegativeFeedback, 1);
                }

                isFeedbackDisplayed = true;
            }
        }

        #region Gameplay functions

        public override void UpdateGameState() {
            base.UpdateGameState();

            // update only when necessary
            if (!IsWaitingForTriggerToBackToMuseum() && ModeState == ModeState.ENTER_SEQUENCE) {
                // SelectBest is queried again instead of being cached, so the pad passed on is
                // whatever is selected at trigger time.
                if (m_Sequence.Selector.SelectBest().HasValue && // if an object is in selection
                    Cardboard.SDK.Triggered) {
                    Component selectedGameObject = m_Sequence.Selector.SelectBest().Value as Component;

                    TakeoffPad selectedPad = selectedGameObject.GetComponent<TakeoffPad>();

                    // Switching to FEEDBACK before starting the check means later triggers are
                    // ignored until GenerateSelection returns the state to ENTER_SEQUENCE or
                    // another state.
                    ChangeModeState(ModeState.FEEDBACK);

                    StartCoroutine(GenerateSelection(m_Sequence.Selector.SelectBest()));
                }
            }
        }

        /// <summary>
        /// With TryNumber 3, the third failure empties the energy.
        /// </summary>
        bool EnergyIsEmpty() {
            return failCount >= MonoSingleton<SequenceConfig>.Instance.TryNumber;
        }

        void DecrementEnergy() {
            failCount++;
            // With TryNumber 3, the first failure hides image 2, the second hides image 1 and the
            // third hides image 0.
            DisableEnergy(MonoSingleton<SequenceConfig>.Instance.TryNumber - failCount);
        }

        /// <summary>
        /// Each entry is an independent random pad index in the range from 0 up to, but not
        /// including, the pad count, so a pad can appear several times in a row.
        /// </summary>
        void FillSequence() {
            for (int i = 0; i < InputNumberInAllSequence(); i++) {
                m_OrderInSequence[i] = m_rand.Next(0, m_Pads.Count);
            }
        }

        /// <summary>
        /// Waits 2 seconds, then plays the current sequence from m_currentPadId through its last
        /// input, ending with the cursor one past that input.
        /// </summary>
        IEnumerator LearnSequence() {
            // Initiaslisation
            yield return new WaitForSeconds(2);

            while (m_currentPadId <= LastPadIdOfSequence()) {
                // Playback pauses, without skipping a pad, while the viewer looks outside the zone
                // or the info panel is open.
                while (IsOusideZone() || m_InfoPanel.IsShown) {
                    yield return null;
                }

                m_Pads[m_OrderInSequence[m_currentPadId]].PlaySound();

                yield return StartCoroutine(m_Pads[m_OrderInSequence[m_currentPadId]].Flash(0.5f));
                m_currentPadId++;
            }

            // After a 1-second pause the player may enter the sequence, starting from its first
            // input.
            yield return new WaitForSeconds(1);
            ChangeModeState(ModeState.ENTER_SEQUENCE);
            InitEnterSequence();
        }

        /// <summary>
        /// True for the final sequence; for example, with 3 winning sequences that is sequence id
        /// 2.
        /// </summary>
        bool IsLastSequence() {
            return m_CurrentSequenceId == MonoSingleton<SequenceConfig>.Instance.WinnerSequenceNb - 1;
        }

        /// <summary>
        /// Compared before the cursor advances; for example, with 4 inputs per sequence, a right
        /// pad at index 7 completes sequence 1.
        /// </summary>
        bool IsCurrentSequenceFinished() {
            return m_currentPadId == LastPadIdOfSequence();
        }

        /// <summary>
        /// Checks the selected pad against the expected one at the cursor. A right pad flashes for
        /// 0.2 seconds, then either completes the sequence or moves the cursor on and re-enters
        /// ENTER_SEQUENCE. A wrong pad calls FailSequence, which handles retry or failure itself.
        /// </summary>
        IEnumerator GenerateSelection(Optional<Selectable> selectable) {
            Component selectedGameObject = selectable.Value as Component;
            m_RightSelection = false;

            // If the selected object is not a component, m_RightSelection stays false and nothing
            // below runs.
            if (selectedGameObject) {
                TakeoffPad selectedPad = selectedGameObject.GetComponent<TakeoffPad>();
                selectedPad.PlaySound();

                // Pads are compared by reference, so the expected pad is the instance at the
                // random index stored for this input.
                if (m_Pads[m_OrderInSequence[m_currentPadId]] == selectedPad) {
                    m_RightSelection = true;
                    yield return StartCoroutine(m_Pads[m_OrderInSequence[m_currentPadId]].Flash(0.2f));
                }
                else {
                    FailSequence();
                }
            }


            if (m_RightSelection) {
                if (IsCurrentSequenceFinished()) {
                    StartCoroutine(SucceedSequence());
                }
                else {
                    m_currentPadId++;

                    ChangeModeState(ModeState.ENTER_SEQUENCE);
                }
            }
        }

        public override bool IsInterativeState() {
            return ModeState == ModeState.ENTER_SEQUENCE;
        }

        /// <summary>
        /// Playback is started by name so that StopCoroutine("LearnSequence") in SucceedSequence
        /// and HideInfoPanelAfterWaiting can end it.
        /// </summary>
        public override void ChangeModeState(ModeState aModeState) {
            base.ChangeModeState(aModeState);
            if (aModeState == ModeState.LEARN_SEQUENCE) {
                StartCoroutine("LearnSequence");
            }
        }

        /// <summary>
        /// FEEDBACK blocks input while the success sound and a 4-second tooltip play; the movie
        /// follows after that.
        /// </summary>
        protected override IEnumerator SuccessState() {
            ChangeModeState(ModeState.FEEDBACK);
            PlaySound(ESoundsLaunchSequence.MiniGame_LaunchSequence_GameSFX_Phase_Success);

            yield return StartCoroutine(ShowTemporaryTooltip("SEQUENCE_TOOLTIP_PHASE2_SUCCESS", 4, null));

            ChangeModeState(ModeState.MOVIE_PLAYING);
        }

        /// <summary>
        /// On a middle sequence the cursor moves from its last input to the next sequence's first
        /// input; for example, with 4 inputs it goes from 3 to 4. GotoNextSequence then starts
        /// playback from there.
        /// </summary>
        IEnumerator SucceedSequence() {
            StopCoroutine("LearnSequence");
            if (IsLastSequence()) {
                yield return StartCoroutine(SuccessState());
            }
            else {
                m_currentPadId++;

                GotoNextSequence();
            }
        }

        /// <summary>
        /// FEEDBACK keeps input blocked while the failure is processed. A retry goes back to
        /// LEARN_SEQUENCE, and the last try hands over to FailState.
        /// </summary>
        void FailSequence() {
            ChangeModeState(ModeState.FEEDBACK);
            PlaySound(ESoundsLaunchSequence.MiniGame_LaunchSequence_GameSFX_Phase3_Failure);

            DecrementEnergy();
            
            if (EnergyIsEmpty()) {
                FailState();
            }
            else {
                RetrySequence();
            }
        }

        /// <summary>
        /// FEEDBACK shows the one-shot result and LEARN_SEQUENCE shows the eye. ENTER_SEQUENCE
        /// shows hover over a selectable, the eye when out of zone, or the plain crosshair. Other
        /// states leave the crosshair as it is.
        /// </summary>
        public override void UpdateReticle() {
            if (ModeState == ModeState.FEEDBACK) {
                // Changing crosshair doesn't look very nice when putting back to neutral state
                FeedbackReticle();
            }
            else if (ModeState == ModeState.LEARN_SEQUENCE) {
                m_Sequence.Recticle.SetCrosshairType(Crosshair.CrosshairType.Eye);
            }
            else if (ModeState == ModeState.ENTER_SEQUENCE) {
                if (m_Sequence.Selector.SelectBest().HasValue) {
                    m_Sequence.Recticle.SetCrosshairType(Crosshair.CrosshairType.CrosshairHover);
                }
                else if (ShouldShowReticleEye()) {
                    m_Sequence.Recticle.SetCrosshairType(Crosshair.CrosshairType.Eye);
                }
                else {
                    m_Sequence.Recticle.SetCrosshairType(Crosshair.CrosshairType.Crosshair);
                }
            }
        }

        #endregion


        /// <summary>
        /// Allows to know when to hide info panel and continue game mode
        /// </summary>
        /// <returns></returns>
        protected override IEnumerator HideInfoPanelAfterWaiting() {
            // Any running playback is stopped before a new one starts, so two playbacks never
            // advance m_currentPadId together; the new one resumes from the cursor's current
            // value, not from the start of the sequence.
            yield return new WaitForSeconds(MonoSingleton<MinigameConfig>.Instance.StateHelpTimer);

            m_InfoPanel.Hide();
            StopCoroutine("LearnSequence");
            ChangeModeState(ModeState.LEARN_SEQUENCE);
        }
    }
}

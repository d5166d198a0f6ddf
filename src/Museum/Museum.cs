/*
 * Drives the museum's scene states. Start deactivates every found state, then enters examination
 * of the demo model in demo mode; otherwise it enters selection, and if a static minigame source
 * was set it moves straight on to examining that model. ChangeState deactivates the current state
 * before activating the new one, and it hands over the previous state. ChangeStateFadeToBlack
 * defers the switch to the fader's midpoint. LateUpdate forwards the viewer to the active state
 * each frame.
 */
using Fading;
using System.Collections.Generic;
using UnityEngine;

namespace Museum
{
    public class Museum : BelmeZa.UnityBehaviour
    {
        [SerializeField, SerializationOptions(FindAll = true, RequireNotNull = true)]
        List<MuseumSceneState> states;

        [SerializeField, SerializationOptions(AutoInject = true, RequireNotNull = true)]
        ModelSelection modelSelection;

        [SerializeField, SerializationOptions(AutoInject = true, RequireNotNull = true)]
        ModelExamination modelExamination;

        [SerializeField, SerializationOptions(AutoInject = true, RequireNotNull = true)]
        ExaminableModel demoModel;

        [SerializeField, SerializationOptions(AutoInject = true, RequireNotNull = true)]
        MuseumViewer museumViewer;

        [SerializeField, SerializationOptions(AutoInject = true, RequireNotNull = true)]
        PlaneFader fader;

        [SerializeField, SerializationOptions(AutoInject = true, RequireNotNull = true)]
        List<ExaminableModel> examinableModels;

        Optional<MuseumSceneState> state;
        Optional<MuseumSceneState> currentTransition;
        /// <summary>
        /// Static, so it is set before this object starts; Start consumes it and clears it, so it
        /// applies once.
        /// </summary>
        static ArModelType? minigameSource = null;

        public static void SetMinigameSource(ArModelType? modelType)
        {
            minigameSource = modelType;
        }

        void Start()
        {
            // Every state starts deactivated, so only the state chosen below ends up active.
            states.ForEach(x => x.DeactivateState());

            if (DemoManager.IsInDemo)
            {
                modelExamination.SetExaminationModel(demoModel);
                ChangeState(modelExamination);
            }
            else
            {
                // Entering selection first means examination receives selection as its lastState
                // when the minigame shortcut applies.
                ChangeState(modelSelection);

                if (minigameSource.HasValue)
                {
                    // The enum value indexes the list, so the list order must follow ArModelType;
                    // for example, a value of 2 picks examinableModels[2].
                    modelExamination.SetExaminationModel(examinableModels[(int)minigameSource.Value]);
                    SetMinigameSource(null);
                    ChangeState(modelExamination);
                }
            }
        }

        public void ChangeState(MuseumSceneState newState)
        {
            // Captured before replacement so the new state receives the state it came from.
            Optional<MuseumSceneState> oldState = state;
            if (state.HasValue)
            {
                state.Value.DeactivateState();
            }

            state = new Optional<MuseumSceneState>(newState);
            state.Value.ActivateState(museumViewer, oldState);
        }

        public void ChangeStateFadeToBlack(MuseumSceneState newState)
        {
            if (!IsInStateTransition())
            {
                // Marked before the fade so IsInStateTransition stays true until the midpoint, and
                // repeated requests during the fade are ignored.
                currentTransition = new Optional<MuseumSceneState>(newState);
                fader.FadeInThenFadeOut(FadeValues.Instance.FadeToBlackTime, onMidPoint: unused =>
                {
                    // Cleared before switching so a new faded change can be requested from the
                    // midpoint on.
                    currentTransition = default(Optional<MuseumSceneState>);
                    ChangeState(newState);
                });
            }
        }

        public bool IsInStateTransition()
        {
            return currentTransition.HasValue;
        }

        void LateUpdate()
        {
            if (state.HasValue)
            {
                state.Value.UpdateSelectedState(museumViewer);
            }
        }
    }
}

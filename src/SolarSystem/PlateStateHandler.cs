/*
 * Connects the floor plate's buttons to the solar system viewer. The viewer calls OnViewerAwake
 * first, which subscribes to viewpoint changes. OnViewerStart then sets the plate type and binds
 * the minigame, information and time controller handlers once. On every viewpoint change, the exit
 * handler is moved to the new viewpoint and the minigame target is replaced. The three buttons are
 * then enabled from the current viewpoint. UpdatePlate shows the plate only outside transitions
 * and examining. The two delegate fields hold the per-viewpoint state shared between these steps.
 */
using System;
using BelmeZa;
using UnityEngine;

namespace SolarSystem
{
    public class PlateStateHandler : UnityBehaviour
    {
        [SerializeField]
        [SerializationOptions(RequireNotNull = true, AutoInject = true)]
        private Plate.PlateAdapter plate;
        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private Minigames minigames;
        [SerializeField]
        [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private TimeControllerUi timeControllerUi;

        /// <summary>
        /// The plate event stays bound to PlateMinigamePressed once, and only this delegate is
        /// swapped per viewpoint. It is unset until the first viewpoint change.
        /// </summary>
        private Action onMinigamePressed;

        /// <summary>
        /// The exact delegate added to ExitPressed is kept so that the same instance can be
        /// removed. A newly built lambda would not match and would not be removed.
        /// </summary>
        private Action onExitPressed;

        public void OnViewerAwake(SolarSystemViewer viewer)
        {
            viewer.ViewpointChanged += ViewpointChanged;
        }

        /// <summary>
        /// Each call adds another set of plate handlers.
        /// </summary>
        public void OnViewerStart(SolarSystemViewer solarSystemViewer)
        {
            plate.ChangeFloorPlateType(Plate.FloorPlateType.StandingPlate);
            BindPlateEvents(solarSystemViewer);
        }

        public void UpdatePlate(SolarSystemViewer solarSystemViewer, Viewpoint currentViewpoint)
        {
            plate.SetPlateState(IsPlateActive(currentViewpoint));
        }

        private void UpdateButtonState(SolarSystemViewer solarSystemViewer, Viewpoint currentViewpoint)
        {
            // The template is read, edited and assigned back so the plate receives all three
            // button states together.
            Plate.Template template = plate.Template;
            template.EnableButton(Plate.ButtonType.Exit, currentViewpoint.CanBack);
            template.EnableButton(Plate.ButtonType.Minigame, minigames.ExistsMinigameFor(currentViewpoint.AttachedCelestialBody));
            template.EnableButton(Plate.ButtonType.TimeController, currentViewpoint.IsTimeControllerActive);
            plate.Template = template;
        }

        private void ViewpointChanged(ViewpointChangedArgs args)
        {
            // Unregistering before registering leaves exactly one exit handler attached, which is
            // bound to the new viewpoint.
            UnregisterViewpoint(args.Viewer, args.OldViewpoint);
            RegisterViewpoint(args.Viewer, args.NewViewpoint);
            ChangeMinigameHandler(args.NewViewpoint);
            UpdateButtonState(args.Viewer, args.Viewer.CurrentViewpoint);
        }

        private void RegisterViewpoint(SolarSystemViewer solarSystemViewer, Viewpoint viewpoint)
        {
            onExitPressed = () => viewpoint.GoBack(solarSystemViewer);
            plate.ExitPressed += onExitPressed;
        }

        private void UnregisterViewpoint(SolarSystemViewer solarSystemViewer, Viewpoint viewpoint)
        {
            if (onExitPressed != null)
            {
                plate.ExitPressed -= onExitPressed;
            }
        }

        private void ChangeMinigameHandler(Viewpoint newViewpoint)
        {
            onMinigamePressed = () => minigames.LaunchMinigame(newViewpoint.AttachedCelestialBody);
        }
        private void BindPlateEvents(SolarSystemViewer solarSystemViewer)
        {
            plate.MinigamePressed += PlateMinigamePressed;
            // Switches between Information and Selection; any other interaction type is left
            // unchanged.
            plate.InformationPressed += () =>
            {
                if (solarSystemViewer.InteractionType == ViewerInteractionType.Information)
                {
                    solarSystemViewer.InteractionType = ViewerInteractionType.Selection;
                }
                else if (solarSystemViewer.InteractionType == ViewerInteractionType.Selection)
                {
                    solarSystemViewer.InteractionType = ViewerInteractionType.Information;
                }
            };
            plate.TimeControllerPressed += () => timeControllerUi.Toggle();
        }

        private void PlateMinigamePressed()
        {
            FunctionUtil.SafeInvoke(onMinigamePressed);
        }

        /// <summary>
        /// The plate is shown only when the viewpoint is neither a transition nor being examined.
        /// </summary>
        private bool IsPlateActive(Viewpoint currentViewpoint)
        {
            return !currentViewpoint.IsTransitionViewpoint && !currentViewpoint.IsExamining;
        }

    }
}

/*
 * Drives the floor plate for the assembly viewer. OnViewerStart must run first: it wires the
 * plate's exit button to loading the Museum scene, subscribes to viewpoint changes and selects the
 * standing plate type. Each UpdatePlate reapplies the template and shows the plate only when the
 * current viewpoint is neither a transition nor examining.
 */
using BelmeZa;
using UnityEngine;

namespace MinigameAssembly
{
    public class PlateStateHandler : UnityBehaviour
    {
        [SerializeField, SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private Plate.PlateAdapter plate;
        [SerializeField, SerializationOptions(RequireNotNull = true)]
        private Plate.Template template;

        public void OnViewerStart(AssemblyViewer assemblyViewer)
        {
            BindPlateEvents();
            assemblyViewer.OnViewpointChanged += OnViewpointChanged;
            plate.ChangeFloorPlateType(Plate.FloorPlateType.StandingPlate);
        }

        public void UpdatePlate(AssemblyViewer assemblyViewer, Viewpoint currentViewpoint)
        {
            UpdateButtonState();

            plate.SetPlateState(IsPlateActive(currentViewpoint));
        }

        private void UpdateButtonState()
        {
            // The template is reassigned on every update rather than once at start.
            plate.Template = template;
        }

        private void OnViewpointChanged(AssemblyViewer assemblyViewer, Viewpoint newViewpoint, Viewpoint oldViewpoint)
        {
        }

        private void BindPlateEvents()
        {
            plate.ExitPressed += OnExitPressed;
        }

        private void OnExitPressed()
        {
            // Leaves the minigame by loading the Museum scene through the scene map.
            LevelUtil.LoadLevel(ESceneMap.Value, EScene.Museum);
        }

        private bool IsPlateActive(Viewpoint currentViewpoint)
        {
            return currentViewpoint.IsTransitionViewpoint == false &&
                currentViewpoint.IsExamining == false;
        }
    }
}

/*
 * Scene state for examining one model. Activation stores the previous state, enables this object
 * and every related ModelExaminationObject for the current model, places the viewer, picks a plate
 * template and subscribes to the plate buttons; deactivation reverses the enabling and the
 * subscriptions. Each update lets the model handle selection and hides the plate and crosshair
 * while examination is active. Exit returns to the stored previous state with a fade to black.
 */
using Plate;
using System.Collections.Generic;
using UnityEngine;

namespace Museum
{
    public class ModelExamination : MuseumSceneState, Crosshair.CrosshairVisibility
    {
        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private Museum museum;

        [SerializationOptions(RequireNotNull = true, FindAll = true)]
        [SerializeField]
        private List<ModelExaminationObject> models;

        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private ExaminableModel currentModel;

        [SerializeField]
        [SerializationOptions(RequireNotNull = true, AutoInject = true)]
        private PlateAdapter plateAdapter;

        [SerializeField]
        [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private Crosshair.CrosshairAdapter crosshair;
        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private Plate.Template template;
        [SerializationOptions(RequireNotNull = true)]
        [SerializeField]
        private Plate.Template demoTemplate;

        /// <summary>
        /// The target for Exit; when it is empty, Exit only logs a message.
        /// </summary>
        private Optional<MuseumSceneState> lastState;
        /// <summary>
        /// The lambda is kept so that UnSetupPlate removes the same delegate instance it added;
        /// removing a newly built lambda would not match.
        /// </summary>
        private System.Action informationAction;

        public override void UpdateSelectedState(MuseumViewer museumViewer)
		{
            currentModel.UpdateSelectedModel(museumViewer);
            currentModel.UpdatePlateVisibility(plateAdapter);
            UpdatePlateVisiblity(museumViewer);
        }

        /// <summary>
        /// Change the model only while this state is inactive: activation reads it, and
        /// UnSetupPlate uses its HasMinigame to decide which handlers to remove, so it must match
        /// the model used at registration.
        /// </summary>
        public void SetExaminationModel(ExaminableModel model)
        {
           currentModel = model;
        }

        public override void ActivateState(MuseumViewer museumViewer, Optional<MuseumSceneState> lastState)
        {
            base.ActivateState(museumViewer, lastState);
            this.lastState = lastState;

            // Related objects are enabled before the viewer is positioned and the plate is set up,
            // and all three steps use currentModel.
            SetRelatedObjectState(true);
            PositionViewer(museumViewer);

            SetupPlate(museumViewer);
        }

        public override void DeactivateState()
        {
            base.DeactivateState();
            SetRelatedObjectState(false);

            UnSetupPlate();
        }

        void SetRelatedObjectState(bool state)
        {
            gameObject.SetActive(state);

            models.ForEach(x => x.SetState(state, currentModel));
        }

        void PositionViewer(MuseumViewer museumViewer)
        {
            currentModel.PositionViewer(museumViewer);
        }

        void SetupPlate(MuseumViewer museumViewer)
        {
            SetupPlateAppearance();
            RegisterPlateEvents(museumViewer);
        }

        void SetupPlateAppearance()
        {
            plateAdapter.ChangeFloorPlateType(FloorPlateType.StandingPlate);

            // In demo mode the demo template is used as is, with no button changes.
            if (DemoManager.IsInDemo)
            {
                plateAdapter.Template = demoTemplate;
            }
            else
            {
                // The model's own template is used when it has one, otherwise the default. The
                // minigame and ISS buttons both follow HasMinigame, and the AR button appears only
                // when camera access is authorized.
                Template modelTemplate = currentModel.TemplateOverride ?? template;
                modelTemplate.EnableButton(ButtonType.Minigame, currentModel.HasMinigame);
                modelTemplate.EnableButton(ButtonType.ExploreIss, currentModel.HasMinigame);
                modelTemplate.EnableButton(ButtonType.ViewInAr,
                    NativeAuthorizations.GetCameraStatus() == NativeAuthorizations.AuthorizationStatus.Authorized);
                plateAdapter.Template = modelTemplate;
            }
        }

        void RegisterPlateEvents(MuseumViewer museumViewer)
        {
            plateAdapter.ExitPressed += OnExitPressed;
            informationAction = () => ToggleInformation(museumViewer);
            plateAdapter.InformationPressed += informationAction;

            // Both buttons launch the model's minigame, and they are wired only for models that
            // have one, matching what SetupPlateAppearance enables.
            if(currentModel.HasMinigame)
            {
                plateAdapter.MinigamePressed += OnMinigamePressed;
                plateAdapter.ExploreIssPressed += OnMinigamePressed;
            }
            plateAdapter.ViewInArPressed += PlateAdapterOnViewInArPressed;
        }

        private void OnMinigamePressed()
        {
            currentModel.LaunchMinigame();
        }

        void UnSetupPlate()
        {
            plateAdapter.ExitPressed -= OnExitPressed;
            plateAdapter.InformationPressed -= informationAction;

            if (currentModel.HasMinigame)
            {
                plateAdapter.MinigamePressed -= OnMinigamePressed;
                plateAdapter.ExploreIssPressed -= OnMinigamePressed;
            }
            plateAdapter.ViewInArPressed -= PlateAdapterOnViewInArPressed;
        }

        void OnExitPressed()
        {
            if (lastState.HasValue)
            {
                museum.ChangeStateFadeToBlack(lastState.Value);
            }
            else
            {
                Debug.Log("Cannot go back, no last state has been set");
            }
        }

        void PlateAdapterOnViewInArPressed()
        {
            // The model type is saved before the AR menu scene loads so that the next scene can
            // read which model to show.
            SavedArModel modelToSave = new SavedArModel();
            modelToSave.Save(currentModel.GetModelType);
            
            ESceneMap.Value.VrLoadScene(EScene.ARMenu);
        }

        void UpdatePlateVisiblity(MuseumViewer museumViewer)
        {
            // The plate is hidden while examination is active and shown otherwise.
            plateAdapter.SetPlateState(!currentModel.IsExaminationActive());
        }

        public Crosshair.CrosshairState CrosshairState
        {
            get
            {
                Crosshair.CrosshairState crosshairState = new Crosshair.CrosshairState();
                // The crosshair is hidden during active examination, in step with the plate.
                crosshairState.IsCrosshairVisible = !currentModel.IsExaminationActive();

                return crosshairState;
            }
        }
    }
}

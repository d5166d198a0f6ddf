/*
 * Represents an exhibit the player can examine in the museum, built on the ExaminableObject
 * component that RequireComponent places on the same GameObject. On viewer input it may open an
 * information panel or toggle examination, then tells the caller who should take over later input:
 * itself, the panel, or nobody. While it holds the override, every input simply toggles
 * examination again. Separate calls place the viewer at the examination socket, hide the plate
 * during examination, feed the viewer's cardboard transform into the examination, and can start an
 * optional minigame.
 */
using Plate;
using UnityEngine;

namespace Museum
{
    /// <summary>
    /// Model examinale par le joueur
    /// </summary>
    [RequireComponent(typeof(ExaminableObject))]
    public class ExaminableModel : ModelExaminationObject, InputOverrider, Selectable
	{
        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private Transform startViewTarget;

        [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        [SerializeField]
        private ExaminableModelSettings settings;

        [SerializeField]
        [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private GenericInformationPanel infoPanel;

        [SerializeField]
        [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private PlateAdapter plateAdapter;

        /// <summary>
        /// Optional: when left null, HasMinigame is false and LaunchMinigame does nothing.
        /// </summary>
        [SerializeField]private MinigameLauncher minigame;
        [SerializeField] private Template templateOverride;
        [SerializeField] private ArModelType modelType;

        /// <summary>
        /// Every examination query below goes through Component(this), so they all work on the
        /// ExaminableObject on this GameObject.
        /// </summary>
        private LazyComponent<ExaminableObject> examination;

        /// <summary>
        /// Cardboard input is not passed through while this model overrides input; OnInputOverride
        /// toggles examination instead.
        /// </summary>
        bool InputOverrider.AllowCardboardInput
        {
            get { return false;}
        }

        public bool IsSelectable
        {
            // Uses activeSelf rather than activeInHierarchy, so a model under an inactive parent
            // still reports itself as selectable.
            get { return gameObject.activeSelf; }
        }

        public Vector3 Position
        {
            get { return transform.position; }
        }

        public bool HasMinigame
        {
            get { return minigame != null;}
        }

        public Template TemplateOverride
        {
            get { return templateOverride; }
        }

        public ArModelType GetModelType
        {
            get { return modelType; }
        }

        public void LaunchMinigame()
        {
            if (minigame != null)
            {
                minigame.LaunchMinigame();
            }
        }

        /// <summary>
        /// The information panel is handled before selection, and the override is chosen after both
        /// so it reflects any toggle just made.
        /// </summary>
        public Optional<InputOverrider> OnInput(InteractionInfo interactionInfo)
		{
		    // Assumes the interacting viewer carries a MuseumViewer, because both helpers below
		    // read its interaction type directly.
		    MuseumViewer museumViewer = interactionInfo.Viewer.GetComponent<MuseumViewer>();

            // The viewer has only one interaction type at a time, so at most one of these two
            // calls acts; for example, Selection with examination off turns it on, and this model
            // is then returned as the overrider.
            DoInformation(museumViewer);
            DoSelection(museumViewer);

		    return GetOverridingInteractable(museumViewer);
		}

        public Optional<InputOverrider> OnInputOverride(InteractionInfo interactionInfo)
        {
            // Returns an empty Optional, so no new overrider is named after this input.
            examination.Component(this).Toggle();

            return new Optional<InputOverrider>();
        }

        public void OnHover(InteractionInfo interactionInfo)
        {
        }

        public void OnHoverLost(InteractionInfo interactionInfo)
        {
        }

        void DoSelection(MuseumViewer museumViewer)
        {
            if (museumViewer.InteractionType == ViewerInteractionType.Selection)
            {
                examination.Component(this).Toggle();
            }
        }

	    void DoInformation(MuseumViewer museumViewer)
	    {
	        if (museumViewer.InteractionType == ViewerInteractionType.Information)
	        {
                // The panel opens at the viewer's current head rotation and shows the data held in
                // settings.
                infoPanel.Show(museumViewer.HeadRotation, settings.PanelData);
            }
	    }

        /// <summary>
        /// Examination takes priority over an open info panel as the input overrider.
        /// </summary>
        Optional<InputOverrider> GetOverridingInteractable(MuseumViewer museumViewer)
        {
            if (examination.Component(this).IsExaminationEnabled())
            {
                return new Optional<InputOverrider>(this);
            }
            else if (infoPanel.IsShown)
            {
                return new Optional<InputOverrider>(infoPanel);
            }
            else
            {
                return new Optional<InputOverrider>();
            }
        }

        public void PositionViewer(MuseumViewer museumViewer)
        {
            // Moving comes before LookAt, so the viewer turns toward startViewTarget from the
            // socket position.
            museumViewer.MoveTo(examination.Component(this).SocketPosition);
            museumViewer.LookAt(startViewTarget);
        }

        public void UpdatePlateVisibility(PlateAdapter plateAdapter)
        {
            // Works on the passed adapter, not the serialized field of the same name; the plate
            // shows exactly when examination is off.
            plateAdapter.SetPlateState(!examination.Component(this).IsExaminationEnabled());
        }

        public void UpdateSelectedModel(MuseumViewer museumViewer)
        {
            examination.Component(this).UpdateExamine(museumViewer.CardboardTransform);
        }

        public bool IsExaminationActive()
        {
            return examination.Component(this).IsExaminationEnabled();
        }

        /// <summary>
        /// Only the model being examined stays active; every other examinable model hides itself.
        /// </summary>
        public override void Activate(ExaminableModel model)
        {
            // For example, activating model A shows A and hides every other model that receives
            // this call.
            gameObject.SetActive(model == this);
        }

        public override void Deactivate()
        {
            //Nothing to do
        }
    }
}

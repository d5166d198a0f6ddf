/*
 * A gazeable point that presents its information panel data. Hovering sets the animator's Hovered
 * flag and puts the panel title into the crosshair tooltip, and losing hover clears both. Input
 * opens the shared info panel, oriented by the viewer's head rotation. Both input-override methods
 * return an empty Optional.
 */
using BelmeZa;
using UnityEngine;

namespace Museum
{
    public class InformationPoint : UnityBehaviour, InputOverrider, Selectable, InformationPanelDataContainer {

        [SerializeField]
        [SerializationOptions(RequireNotNull = true)] 
        protected InformationPanelData informationPanelData;
        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private Animator animator;

        [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        [SerializeField]
        protected GenericInformationPanel infoPanel;

        [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        [SerializeField]
        private CrosshairTooltip tooltip;

        /// <summary>
        /// The parameter name is hashed once, so each SetBool call uses the integer id.
        /// </summary>
        private readonly int animateName = Animator.StringToHash("Hovered");
        private bool isHovered;

        public Optional<InputOverrider> OnInputOverride(InteractionInfo interactionInfo)
        {
            // don't override
            return new Optional<InputOverrider>();
        }

        #region InputOverrider Implementation

        /// <summary>
        /// Determines if cardboard's input will be transfered to input
        /// interactable or not when it is selected
        /// </summary>
        /// <value><c>true</c> if input will be transfered; otherwise, <c>false</c>.</value>
        public bool AllowCardboardInput
        {
            get { return true; }
        }

        /// <summary>
        /// Handles the event when an input is send to the input overrider
        /// </summary>
        /// <param name="interactionInfo"></param>
        /// <returns></returns>
        public virtual Optional<InputOverrider> OnInput(InteractionInfo interactionInfo)
        {
            // The interacting viewer must carry a MuseumViewer component, since its head rotation
            // positions the panel.
            MuseumViewer museumViewer = interactionInfo.Viewer.GetComponent<MuseumViewer>();

            infoPanel.Show(museumViewer.HeadRotation, informationPanelData);

            return new Optional<InputOverrider>();
        }

        #endregion

        #region Selectable Implementation

        public void OnHover(InteractionInfo interactionInfo)
        {
            // The flag makes repeated hover calls set the animator and tooltip only once until
            // hover is lost.
            if (!isHovered)
            {
                animator.SetBool(animateName ,true);
                tooltip.SetText(informationPanelData.Title);

                isHovered = true;
            }
        }
   
        public void OnHoverLost(InteractionInfo interactionInfo)
        {
            isHovered = false;
            animator.SetBool(animateName, false);
            // The animator is switched off and back on within the same call, after the flag is
            // cleared, so no frame runs with it disabled.
            animator.enabled = false;
            animator.enabled = true;

            tooltip.SetText(string.Empty);
        }

        /// <summary>
        /// Determines if an information point is selectable
        /// </summary>
        public bool IsSelectable
        {
            get { return true; }
        }

        public Vector3 Position
        {
            get { return transform.position; }
        }

        #endregion

        public InformationPanelData InformationPanelData {
            get { return informationPanelData; }
        }
    }
}

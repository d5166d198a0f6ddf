/*
 * Base for museum scene states. Activating a state makes its help source usable and deactivating
 * makes it unusable, so overrides must call base to keep help in step. UpdateSelectedState is a
 * per-frame hook that does nothing by default.
 */
using BelmeZa;
using UnityEngine;

namespace Museum
{
    public abstract class MuseumSceneState : UnityBehaviour
    {
        [SerializeField, SerializationOptions(RequireNotNull = true)]
        TogglableHelpSource help;

        public virtual void ActivateState(MuseumViewer museumViewer, Optional<MuseumSceneState> lastState)
        {
            help.IsHelpUsable = true;
        }

        public virtual void DeactivateState()
        {
            help.IsHelpUsable = false;
        }

        public virtual void UpdateSelectedState(MuseumViewer museumViewer)
        {
        }

        protected void ToggleInformation(MuseumViewer museumViewer)
        {
            // Any type other than Information switches to Information; Information switches back
            // to Selection.
            if (museumViewer.InteractionType != ViewerInteractionType.Information)
            {
                museumViewer.InteractionType = ViewerInteractionType.Information;
            }
            else
            {
                museumViewer.InteractionType = ViewerInteractionType.Selection;
            }
        }
    }
}

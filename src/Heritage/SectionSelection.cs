using UnityEngine;

namespace Heritage
{

    /// <summary>
    /// This state shows a selection menu where the user can select a new section to visit.
    /// </summary>
    public class SectionSelection : HeritageSceneState
    {
        /// <summary>
        /// Only shows and hides its menu; the choices are handled by SectionItem.
        /// </summary>
        [SerializationOptions(RequireNotNull = true)]
        [SerializeField] private Museum.SelectionMenu selectionMenu;

        public override void ActivateState(HeritageViewer viewer, Optional<HeritageSceneState> lastState)
        {
            base.ActivateState(viewer, lastState);
            selectionMenu.Activate();
        }

        public override void DeactivateState()
        {
            base.DeactivateState();
            selectionMenu.Deactivate();
        }
    }
}

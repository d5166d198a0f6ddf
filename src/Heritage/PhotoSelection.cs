using System.Collections.Generic;
using UnityEngine;

namespace Heritage
{
    /// <summary>
    /// This is the state of the Heritage when showing the available photos.
    /// Shows a selection menu where the user can select the item he wants to examine.
    /// </summary>
    public class PhotoSelection : HeritageSceneState
    {
        [SerializationOptions(RequireNotNull = true)]
        [SerializeField] private Museum.SelectionMenu selectionMenu;

        [SerializationOptions(RequireNotNull = true)]
        [SerializeField] private List<PhotoData> photoDatabase;
    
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

        /// <summary>
        /// Returns the photo after currentPhoto, wrapping from the last to the first; for a list of
        /// 3, index 2 gives index 0. Returns null when currentPhoto is not in the list. A
        /// single-entry list returns the same photo.
        /// </summary>
        public PhotoData GetNextPhoto(PhotoData currentPhoto)
        {
            var currentPosition = photoDatabase.IndexOf(currentPhoto);

            // IndexOf gives -1 when not found; the upper bound always holds for any found index.
            if(currentPosition >= 0 && currentPosition < photoDatabase.Count)
            {
                currentPosition++;

                if(currentPosition >= photoDatabase.Count)
                {
                    currentPosition = 0;
                }

                return photoDatabase[currentPosition];
            }

            return null;
        }
    }
    
}

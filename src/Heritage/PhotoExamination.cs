using Museum;
using UnityEngine;

namespace Heritage
{

    /// <summary>
    /// PhotoExamination state controls the stereo image renderers.
    /// </summary>
    public class PhotoExamination : HeritageSceneState, Crosshair.CrosshairVisibility
    {
        [SerializeField]
        [SerializationOptions (AutoInject = true, RequireNotNull = true)]
        private Crosshair.CrosshairAdapter crosshair;
    
        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private Transform stereoImageContainer;
    
        [SerializeField]
        [SerializationOptions(RequireNotNull = true, AutoInject = true)] 
        private StereoImage stereoImage;
    
        private System.Action informationAction;
        private PhotoData currentData;
        private PhotoSelection photoSelectionState;
    
        /// <summary>
        /// Sets the photo. Must be called before entering this state.
        /// </summary>
        /// <param name="data">Data.</param>
        public void SetPhoto(PhotoData data)
        {
            currentData = data;
        }

        /// <summary>
        /// Reset the image rotation to match the viewer's, activates the displaying of the image and
        /// register the click inputs.
        /// </summary>
        /// <param name="viewer">Viewer.</param>
        public override void ActivateState(HeritageViewer viewer, Optional<HeritageSceneState> lastState)
        {
            base.ActivateState(viewer, lastState);

            // Only a PhotoSelection predecessor supplies the list used for "next photo"; from any
            // other state clicks on the image do nothing.
            if(lastState.HasValue && lastState.Value is PhotoSelection)
            {
                photoSelectionState = lastState.Value as PhotoSelection;
            }
            else
            {
                Debug.LogWarning("Reaching PhotoExamination from a state different from PhotoSelection. That is not supposed to happen.");
            }

            // Aligns the image with where the viewer is looking at the moment of entry, so the
            // photo appears straight ahead.
            stereoImageContainer.rotation = viewer.HeadRotation;

            // Subscribed here and removed in DeactivateState; each activation must be paired with
            // one deactivation or clicks advance more than one photo.
            stereoImage.ImageClicked += OnImageClicked;

            // currentData must already be set through SetPhoto, otherwise this dereferences null.
            ShowImage();
        }

        private void ShowImage()
        {
            stereoImage.ShowImage(currentData.LeftImage, currentData.RightImage);
        }

        /// <summary>
        /// When the user clicks on the image, we show the photo placed on the next display point.
        /// </summary>
        private void OnImageClicked()
        {
            ShowNextImage();
        }

        private void ShowNextImage()
        {
            // Stays null when there is no selection state or the current photo is not in its list;
            // the shown photo is then kept and no sound plays.
            PhotoData nextPhoto = null;

            if(photoSelectionState != null)
            {
                nextPhoto = photoSelectionState.GetNextPhoto(currentData);
            }

            if(nextPhoto != null)
            {
                HeritageSounds.PlayNextImageSound();
                currentData = nextPhoto;
                ShowImage();
            }
        }

        public override void DeactivateState()
        {
            base.DeactivateState();

            stereoImage.ImageClicked -= OnImageClicked;
            
            stereoImage.HideImage();
        }
    
        protected override void RegisterPlateEvents(HeritageViewer viewer)
        {
            base.RegisterPlateEvents(viewer);
            // Stored in a field because a new lambda instance could not be removed from the event
            // later.
            informationAction = () => ToggleInformation(viewer);
            plateAdapter.InformationPressed += informationAction;
        }
    
        protected override void UnregisterPlateEvents()
        {
            base.UnregisterPlateEvents();
            plateAdapter.InformationPressed -= informationAction;
        }

        /// <summary>
        /// Queried by the crosshair; the crosshair is hidden while either eye's image is under the
        /// gaze.
        /// </summary>
        public Crosshair.CrosshairState CrosshairState
        {
            get
            {
                // Hide the crosshair when a stereoimage is displayed.
                var stateToReturn = new Crosshair.CrosshairState
                {
                    IsCrosshairVisible = !stereoImage.IsHovered
                };
                return stateToReturn;
            }
        }
    }
}

using BelmeZa;
using AllalorTools.Annotations;
using System;
using UnityEngine;

namespace Heritage
{

    /// <summary>
    /// Responsible for rendering one of the stereoscopic images of a stereo image.
    /// </summary>
    public class StereoImageRenderer : UnityBehaviour, InputOverrider, Selectable
    {
        [SerializationOptions(RequireNotNull = true)]
        [SerializeField]
        private MeshRenderer imageRenderer;

        /// <summary>
        /// The image to display.
        /// </summary>
        private RData image;
    
        /// <summary>
        /// The generated texture of the current image.
        /// </summary>
        private Texture texture;
    
        public event Action ImageClicked;

        /// <summary>
        /// Is used by the stereo image that contains this image.
        /// </summary>
        public bool IsHovered { get; private set; }
    
        /// <summary>
        /// Creates the texture and render the image.
        /// </summary>
        public void ShowImage(RData image)
        {
            // Passes the fields by ref so the cache and texture are replaced in place.
            InstantiateImage(image, ref this.image, ref texture, imageRenderer);
            imageRenderer.enabled = true;
        }

        protected override void OnDestroy()
        {
            IsHovered = false;

            // The texture is an instantiated copy owned by this renderer and has to be destroyed
            // explicitly or it leaks.
            DisposeImage(ref texture);

            base.OnDestroy();
        }

        [UsedImplicitly]
        private void OnDisable()
        {
            // The renderer gets no hover-lost event when disabled, so the flag is cleared here to
            // keep the crosshair from staying hidden.
            IsHovered = false;
        }

        private void InstantiateImage(RData newImage, ref RData cachedImage, ref Texture cachedTexture, MeshRenderer imageRenderer)
        {
            // Instantiate only if image has changed.
            if(newImage != cachedImage)
            {
                // Releases the previous copy before creating the new one, so only one texture is
                // held at a time.
                DisposeImage(ref cachedTexture);           

                cachedImage = newImage;
                // Copies the source texture so destroying it later leaves the shared asset
                // untouched.
                cachedTexture = Instantiate(newImage.target) as Texture;
                imageRenderer.material.mainTexture = cachedTexture;
            }
        }

        public void DisposeImage(ref Texture cachedTexture)
        {
            Destroy(cachedTexture);
            cachedTexture = null;
        }

        public Optional<InputOverrider> OnInputOverride(InteractionInfo interactionInfo)
        {
            return new Optional<InputOverrider>();
        }

        public bool AllowCardboardInput { get { return false; } }

        public Optional<InputOverrider> OnInput(InteractionInfo interactionInfo)
        {
            ImageClicked.SafeInvoke();
            return new Optional<InputOverrider>();
        }

        public void OnHover(InteractionInfo interactionInfo)
        {
            IsHovered = true;
        }

        public void OnHoverLost(InteractionInfo interactionInfo)
        {
            IsHovered = false;
        }

        public bool IsSelectable
        {
            get { return true; }
        }

        public Vector3 Position
        {
            get { return transform.position; }
        }
    }
}

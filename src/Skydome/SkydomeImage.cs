/*
 * Shows an image at a point of interest, on either one mono renderer or a left and right renderer
 * pair, by moving onto the given container and activating its GameObject. Each slot caches the
 * source asset and its own instantiated texture copy. Showing the same asset again reuses the
 * copy, while a new asset destroys the old copy first. OnDestroy frees all three copies.
 */
using BelmeZa;
using UnityEngine;

namespace Skydome
{
    public class SkydomeImage : UnityBehaviour
    {
        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private MeshRenderer monoImageRenderer;

        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private MeshRenderer leftImageRenderer;

        [SerializationOptions(RequireNotNull = true)]
        [SerializeField]
        private MeshRenderer rightImageRenderer;

        private RData monoImage;
        private RData leftImage;
        private RData rightImage;

        private Texture monoTexture;
        private Texture leftTexture;
        private Texture rightTexture;

        public bool IsVisible
        {
            get { return gameObject.activeSelf; }
        }

        public void ShowImage(Transform container, RData monoImage)
        {
            transform.position = container.position;
            transform.rotation = container.rotation;
            InstantiateImage(monoImage, ref this.monoImage, ref monoTexture, monoImageRenderer);
            // Only the current mode's renderers are enabled, so switching between mono and stereo
            // hides the other mode's surfaces while their cached textures stay loaded.
            monoImageRenderer.enabled = true;
            leftImageRenderer.enabled = false;
            rightImageRenderer.enabled = false;
            gameObject.SetActive(true);
        }

        public void ShowImage(Transform container, RData leftImage, RData rightImage)
        {
            transform.position = container.position;
            transform.rotation = container.rotation;
            InstantiateImage(leftImage, ref this.leftImage, ref leftTexture, leftImageRenderer);
            InstantiateImage(rightImage, ref this.rightImage, ref rightTexture, rightImageRenderer);
            monoImageRenderer.enabled = false;
            leftImageRenderer.enabled = true;
            rightImageRenderer.enabled = true;
            gameObject.SetActive(true);
        }


        public void HideImage()
        {
            gameObject.SetActive(false);
        }

        protected override void OnDestroy()
        {
            DisposeImage(ref monoTexture);
            DisposeImage(ref leftTexture);
            DisposeImage(ref rightTexture);
            base.OnDestroy();
        }

        private void InstantiateImage(RData newImage, ref RData cachedImage, ref Texture cachedTexture, MeshRenderer imageRenderer)
        {
            // Compares asset references. Example: showing image A and then A again keeps the
            // texture, and then showing B destroys A's copy and instantiates B.
            if (newImage != cachedImage)
            {
                DisposeImage(ref cachedTexture);

                cachedImage = newImage;
                cachedTexture = Instantiate(newImage.target) as Texture;
                // Reading material gives this renderer its own material instance, so the texture
                // does not change the shared material.
                imageRenderer.material.mainTexture = cachedTexture;
            }
        }

        private static void DisposeImage(ref Texture cachedTexture)
        {
            Destroy(cachedTexture);
            cachedTexture = null;
        }
    }
}

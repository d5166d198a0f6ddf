/*
 * Pairs a left and a right StereoImageRenderer into one stereo image: ShowImage gives each eye its
 * own image and activates the object, HideImage deactivates it, and clicks on either renderer are
 * forwarded as one ImageClicked event. IsHovered is true while either renderer reports a hover.
 */
using BelmeZa;
using AllalorTools.Annotations;
using System;
using UnityEngine;

namespace Heritage
{
    public class StereoImage : UnityBehaviour
    {
        [SerializationOptions(RequireNotNull = true)]
        [SerializeField] private StereoImageRenderer leftImageRenderer;

        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private StereoImageRenderer rightImageRenderer;

        public event Action ImageClicked;

        public bool IsVisible
        {
            get { return gameObject.activeSelf; }
        }

        public bool IsHovered
        {
            get { return leftImageRenderer.IsHovered || rightImageRenderer.IsHovered; }
        }
    
        [UsedImplicitly]
        private void Awake()
        {
            leftImageRenderer.ImageClicked += OnImageClicked;
            rightImageRenderer.ImageClicked += OnImageClicked;
        }

        /// <summary>
        /// Removes the handlers added in Awake so the renderers no longer call into this destroyed
        /// object.
        /// </summary>
        protected override void OnDestroy()
        {
            leftImageRenderer.ImageClicked -= OnImageClicked;
            rightImageRenderer.ImageClicked -= OnImageClicked;

            base.OnDestroy();
        }

        private void OnImageClicked()
        {
            ImageClicked.SafeInvoke();
        }

        public void ShowImage(RData leftImage, RData rightImage)
        {
            leftImageRenderer.ShowImage(leftImage);
            rightImageRenderer.ShowImage(rightImage);

            // Activation comes after both renderers receive their images; IsVisible reports this
            // same activeSelf flag.
            gameObject.SetActive(true);
        }

        public void HideImage()
        {
            gameObject.SetActive(false);
        }
    }
}

/*
 * Places a star 700 units from the origin facing it, sized by magnitude, and relays input and
 * hover through the selection interfaces. Input and hover also require the star to be above the
 * horizontal plane. OnInput never hands over an overriding handler. Highlight reactivates the
 * individual star, which StarCatalog keeps inactive after spawning and combining, so that its lens
 * flare shows.
 */
using System;
using BelmeZa;
using UnityEngine;

namespace Skydome
{
    /// <summary>
    /// One star object: placed on the dome from its data, raising input and hover events only for
    /// the selection interaction.
    /// </summary>
    public class StarItem : StaticInstances<StarItem>, InputOverrider, Selectable
    {
        [SerializationOptions(RequireNotNull = true)]
        [SerializeField]
        private MeshFilter meshFilter;

        [SerializationOptions(RequireNotNull = true)]
        [SerializeField]
        private LensFlare lensFlare;

        private StarData data;

        #region Selectable
        public bool IsSelectable
        {
            // World y must be above zero; a star exactly on the plane is not selectable.
            get { return Position.y > 0; }
        }

        public event Action Inputted;
        public event Action Hovered;
        public event Action HoverLost;

        bool InputOverrider.AllowCardboardInput
        {
            get { return false; }
        }

        public MeshFilter MeshFilter
        {
            get { return meshFilter; }
        }

        #endregion Selectable

        public void Init(StarData data)
        {
            this.data = data;

            if (!string.IsNullOrEmpty(this.data.Name))
            {
                name = this.data.Name;
            }
        }

        public void SetPosition()
        {
            transform.position = Vector3.zero;

            var aQuaternion = Quaternion.AngleAxis(-data.RightAscension, Vector3.up);
            var bQuaternion = Quaternion.AngleAxis(data.Declination, transform.forward);
            transform.localRotation = aQuaternion*bQuaternion;

            transform.Translate(new Vector3(700, 0, 0), Space.Self);
            transform.LookAt(Vector3.zero);

            // The scale is 6.96 minus the magnitude, so brighter stars get larger. Example:
            // magnitude 1.96 gives 5, 6.96 gives 0, and fainter values give a negative, mirrored
            // scale.
            var value = (data.Magnitude - 6.96f)*-1;
            transform.localScale = new Vector3(value, value, 1);
        }
        
        public Optional<InputOverrider> OnInput(InteractionInfo interactionInfo)
        {
            var viewer = interactionInfo.Viewer.GetComponent<SkydomeViewer>();
            if (IsSelectable && viewer.InteractionType == ViewerInteractionType.Selection)
            {
                FunctionUtil.SafeInvoke(Inputted);
            }

            // Returns an empty Optional in every case, whether or not Inputted was raised.
            return new Optional<InputOverrider>();
        }

        public Optional<InputOverrider> OnInputOverride(InteractionInfo interactionInfo)
        {
            return new Optional<InputOverrider>();
        }
        
        public void OnHover(InteractionInfo interactionInfo)
        {
            var viewer = interactionInfo.Viewer.GetComponent<SkydomeViewer>();
            if (IsSelectable && viewer.InteractionType == ViewerInteractionType.Selection)
            {
                FunctionUtil.SafeInvoke(Hovered);
            }
        }

        /// <summary>
        /// Raised for any interaction type, although Hovered is raised only for selection, so
        /// listeners can get a loss without a hover.
        /// </summary>
        public void OnHoverLost(InteractionInfo interactionInfo)
        {
            FunctionUtil.SafeInvoke(HoverLost);
        }

        public Vector3 Position
        {
            get { return transform.position; }
        }

        public void Highlight(bool isHighlighted)
        {
            // Uses the same value, 6.96 minus the magnitude, as the scale.
            lensFlare.brightness = (data.Magnitude - 6.96f)*-1;
            lensFlare.enabled = isHighlighted;
            // Activating the object shows the single star with its flare alongside the combined
            // mesh; unhighlighting deactivates it again.
            gameObject.SetActive(isHighlighted);
        }
    }
}

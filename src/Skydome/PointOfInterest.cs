/*
 * One clickable marker on the sky dome: it stores its data, places its button container from right
 * ascension and declination, and forwards button and pointer events. Clicks are raised as Pressed
 * for PoiAdapter. Hovering writes the localized name into the shared tooltip that Initialize
 * supplies, so Initialize must run before pointer events arrive.
 */
using System;
using BelmeZa;
using AllalorTools.Annotations;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Skydome
{
    public class PointOfInterest : UnityBehaviour
    {
        public event Action<PointOfInterest> Pressed;

        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private Image icon;

        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private Transform buttonContainer;

        [SerializationOptions(RequireNotNull = true)]
        [SerializeField]
        private Lookat lookAt;

        private CrosshairTooltip tooltip;

        public virtual Transform Container
        {
            get { return buttonContainer; }
        }

        private PointOfInterestData data;

        public virtual PointOfInterestData Data
        {
            get { return data; }
            private set { data = value; }
        }

        public void SetIcon(Sprite icon)
        {
           this.icon.sprite = icon;
        }

        public void Initialize(PointOfInterestData data, Transform lookAtTarget, CrosshairTooltip tooltip)
        {
            Data = data;

            // The object keeps its prefab name when the localized name is empty.
            if (!string.IsNullOrEmpty(Data.Name))
            {
                name = Data.Name;
            }

            lookAt.lookAt = lookAtTarget;

            this.tooltip = tooltip;
        }

        public void SetPosition()
        {
            // The root stays at the origin and only rotates. The button container is moved 700
            // units along its own x axis, away from that root.
            transform.position = Vector3.zero;
            var aQuaternion = Quaternion.AngleAxis(-Data.RightAscension, Vector3.up);
            var bQuaternion = Quaternion.AngleAxis(Data.Declination, transform.forward);
            transform.localRotation = aQuaternion * bQuaternion;

            buttonContainer.transform.Translate(new Vector3(700, 0, 0), Space.Self);
            buttonContainer.transform.rotation = Quaternion.identity;
            // After the container faces the origin, the half turn about up leaves its forward
            // pointing away from the origin.
            buttonContainer.transform.LookAt(Vector3.zero);
            buttonContainer.transform.localRotation = buttonContainer.transform.localRotation*Quaternion.AngleAxis(180, Vector3.up);
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        [UsedImplicitly]
        public void OnButtonClicked()
        {
            FunctionUtil.SafeInvoke(Pressed, this);
        }
        
        [UsedImplicitly]
        public void OnPointerEnter()
        {
            tooltip.SetText(Data.Name);
        }

        [UsedImplicitly]
        public void OnPointerExit()
        {
            tooltip.SetText(String.Empty);
        }
    }
}

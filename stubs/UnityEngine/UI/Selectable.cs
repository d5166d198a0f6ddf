// Stand-in for the Unity engine's UI controls (Selectable, Button, Toggle, Scrollbar, ColorBlock):
// each keeps its state and calls its listeners when pressed or changed through the event system's
// handler interfaces, as a pointer or a gaze module would.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor;
        public Color highlightedColor;
        public Color pressedColor;
        public Color disabledColor;
    }

    public partial class Selectable : UIBehaviour
    {
        private bool m_Interactable = true;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        public ColorBlock colors { get; set; }
        public Graphic targetGraphic { get; set; }

        /// <summary>Interactable itself and not held back by a CanvasGroup above it.</summary>
        public virtual bool IsInteractable()
        {
            if (!m_Interactable)
            {
                return false;
            }
            for (Transform lCurrent = transform; lCurrent != null; lCurrent = lCurrent.parent)
            {
                foreach (CanvasGroup lGroup in lCurrent.GetComponents<CanvasGroup>())
                {
                    if (lGroup.enabled && !lGroup.interactable)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }

    public partial class Button : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }

        /// <summary>
        /// Unlike Unity, whose Button and Toggle ignore a click unless it comes from the left
        /// pointer button, both stubs act on every click and ignore aEventData.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData aEventData)
        {
            Press();
        }

        public virtual void OnSubmit(BaseEventData aEventData)
        {
            Press();
        }

        private void Press()
        {
            if (isActiveAndEnabled && IsInteractable())
            {
                m_OnClick.Invoke();
            }
        }
    }

    public partial class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
    {
        /// <summary>
        /// Setting isOn here only stores the value. Unity's Toggle also invokes its onValueChanged
        /// event when the value changes, and this stub has no such event.
        /// </summary>
        public bool isOn { get; set; }

        public virtual void OnPointerClick(PointerEventData aEventData)
        {
            Flip();
        }

        public virtual void OnSubmit(BaseEventData aEventData)
        {
            Flip();
        }

        private void Flip()
        {
            if (isActiveAndEnabled && IsInteractable())
            {
                isOn = !isOn;
            }
        }
    }

    public partial class Scrollbar : Selectable
    {
        [Serializable]
        public class ScrollEvent : UnityEvent<float>
        {
        }

        private float m_Value;
        private ScrollEvent m_OnValueChanged = new ScrollEvent();

        public ScrollEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public float value
        {
            get { return m_Value; }
            set
            {
                float lValue = Mathf.Clamp01(value);
                if (m_Value != lValue)
                {
                    m_Value = lValue;
                    m_OnValueChanged.Invoke(lValue);
                }
            }
        }
    }
}

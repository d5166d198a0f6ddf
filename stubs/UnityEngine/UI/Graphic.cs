// Stand-in for the Unity engine's UI graphics (Graphic, MaskableGraphic, Image, RawImage, Text):
// each keeps what is set on it (colour, text, fill …) and answers the pointer raycast by
// its rectangle; nothing is drawn.
using System;
using System.Collections;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract partial class Graphic : UIBehaviour
    {
        [NonSerialized] private Coroutine m_Fade;

        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }

        public Canvas canvas
        {
            get { return GetComponentInParent<Canvas>(); }
        }

        public CanvasRenderer canvasRenderer
        {
            get { return GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>(); }
        }

        /// <summary>Fades the renderer's alpha to aAlpha over aDuration seconds, frame by frame.</summary>
        public void CrossFadeAlpha(float aAlpha, float aDuration, bool aIgnoreTimeScale)
        {
            if (m_Fade != null)
            {
                StopCoroutine(m_Fade);
                m_Fade = null;
            }
            if (aDuration <= 0f || !isActiveAndEnabled)
            {
                canvasRenderer.SetAlpha(aAlpha);
                return;
            }
            m_Fade = StartCoroutine(Fade(canvasRenderer.GetAlpha(), aAlpha, aDuration, aIgnoreTimeScale));
        }

        private IEnumerator Fade(float aFrom, float aTo, float aDuration, bool aIgnoreTimeScale)
        {
            for (float lElapsed = 0f; lElapsed < aDuration;)
            {
                yield return null;
                lElapsed += aIgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
                canvasRenderer.SetAlpha(Mathf.Lerp(aFrom, aTo, lElapsed / aDuration));
            }
            m_Fade = null;
        }

        /// <summary>
        /// Whether a pointer at aScreenPoint is on this graphic: inside its rectangle as aCamera
        /// (none for an overlay canvas) sees it, and let through by every filter on it and its parents.
        /// </summary>
        internal bool Raycast(Vector2 aScreenPoint, Camera aCamera)
        {
            if (!isActiveAndEnabled || !raycastTarget)
            {
                return false;
            }
            Rect lScreenRect = new Rect();
            bool lFirst = true;
            foreach (Vector3 lCorner in rectTransform.WorldCorners())
            {
                Vector3 lPoint = aCamera == null ? lCorner : aCamera.WorldToScreenPoint(lCorner);
                if (aCamera != null && lPoint.z <= 0f)
                {
                    return false;
                }
                lScreenRect = lFirst ? new Rect(lPoint.x, lPoint.y, 0f, 0f) : Grow(lScreenRect, lPoint);
                lFirst = false;
            }
            if (!lScreenRect.Contains(aScreenPoint))
            {
                return false;
            }
            for (Transform lCurrent = transform; lCurrent != null; lCurrent = lCurrent.parent)
            {
                foreach (ICanvasRaycastFilter lFilter in lCurrent.GetComponents<ICanvasRaycastFilter>())
                {
                    if ((!(lFilter is Behaviour lBehaviour) || lBehaviour.isActiveAndEnabled) &&
                        !lFilter.IsRaycastLocationValid(aScreenPoint, aCamera))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private static Rect Grow(Rect aRect, Vector2 aPoint)
        {
            float lXMin = Mathf.Min(aRect.xMin, aPoint.x);
            float lYMin = Mathf.Min(aRect.yMin, aPoint.y);
            return new Rect(lXMin, lYMin, Mathf.Max(aRect.xMax, aPoint.x) - lXMin, Mathf.Max(aRect.yMax, aPoint.y) - lYMin);
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public partial class Image : MaskableGraphic
    {
        public float eventAlphaThreshold { get; set; }
    }

    public partial class RawImage : MaskableGraphic
    {
    }

    public partial class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
    }
}

// Stand-in for the Unity engine's CanvasScaler and GraphicRaycaster: the scaler keeps its reference
// resolution and match; the raycaster finds which of its canvas's graphics are under the pointer.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public partial class CanvasScaler : UIBehaviour
    {
        public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);
        public float matchWidthOrHeight { get; set; }
    }

    public partial class GraphicRaycaster : BaseRaycaster
    {
        /// <summary>The canvas's camera; none for an overlay canvas, whose units are screen pixels.</summary>
        public override Camera eventCamera
        {
            get
            {
                Canvas lCanvas = GetComponent<Canvas>();
                if (lCanvas == null || lCanvas.renderMode == RenderMode.ScreenSpaceOverlay)
                {
                    return null;
                }
                return lCanvas.worldCamera != null ? lCanvas.worldCamera : Camera.main;
            }
        }

        /// <summary>Adds the graphics under the pointer; later ones in the hierarchy lie on top (greater depth).</summary>
        public override void Raycast(PointerEventData aEventData, List<RaycastResult> aResults)
        {
            Camera lCamera = eventCamera;
            Graphic[] lGraphics = GetComponentsInChildren<Graphic>();
            for (int i = 0; i < lGraphics.Length; i++)
            {
                if (!lGraphics[i].Raycast(aEventData.position, lCamera))
                {
                    continue;
                }
                aResults.Add(new RaycastResult
                {
                    gameObject = lGraphics[i].gameObject,
                    module = this,
                    depth = i,
                    distance = lCamera == null ? 0f
                        : Vector3.Distance(lCamera.transform.position, lGraphics[i].transform.position)
                });
            }
        }
    }
}

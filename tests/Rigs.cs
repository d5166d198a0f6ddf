using System.Collections.Generic;
using Fading;
using Plate;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>What every VR scene holds: the viewer rig and its plate, composed as a scene would.</summary>
    public static class Rigs
    {
        public static GameObject Child(GameObject aParent, string aName)
        {
            GameObject lChild = new GameObject(aName);
            lChild.transform.parent = aParent.transform;
            return lChild;
        }

        public static T Add<T>(GameObject aParent, string aName) where T : Component
        {
            return Child(aParent, aName).AddComponent<T>();
        }

        /// <summary>The VR rig (head, gaze, viewer) and its plate (floor plate, 6 buttons), as a scene holds them.</summary>
        public static Viewer Shell(out PlateAdapter aPlate)
        {
            return Shell<Viewer>(out aPlate);
        }

        /// <summary>The rig with a scene's own viewer; aCompose fills the viewer's own fields before the check.</summary>
        public static T Shell<T>(out PlateAdapter aPlate, System.Action<T> aCompose = null) where T : Viewer
        {
            GameObject lPlate = new GameObject("Plate");
            lPlate.SetActive(false);
            PlateUi lUi = lPlate.AddComponent<PlateUi>();
            aPlate = lPlate.AddComponent<PlateAdapter>();
            List<PlateButton> lButtons = new List<PlateButton>();
            for (int i = 0; i < PlateUi.QtyButtonPerPage; i++)
            {
                AlphaButton lButton = Add<AlphaButton>(lPlate, "Button" + i);
                lButton.targetGraphic = lButton.GetComponent<Image>();
                PlateButton lPlateButton = new PlateButton { Icon = Add<Image>(lButton.gameObject, "Icon") };
                Engine.SetField(lPlateButton, "button", lButton);
                lButtons.Add(lPlateButton);
            }
            Engine.SetField(lUi, "buttons", lButtons);
            Engine.SetField(lUi, "stateResolver", lPlate.AddComponent<ButtonStateResolver>());
            Engine.SetField(lUi, "fader", lPlate.AddComponent<CanvasGroupFader>());
            Engine.SetField(lPlate.GetComponent<CanvasGroupFader>(), "canvasGroup", Add<CanvasGroup>(lPlate, "Canvas"));
            Engine.SetField(lUi, "rotator", Child(lPlate, "Rotator").transform);
            Engine.SetField(lUi, "icons", new List<PlateIcon> { Add<PlateIcon>(lPlate, "Icon") });
            CenterTooltip lTooltip = Add<CenterTooltip>(lPlate, "Tooltip");
            Engine.SetField(lTooltip, "plate", aPlate);
            Engine.SetField(lTooltip, "tooltip", lTooltip.gameObject.AddComponent<Text>());
            Engine.SetField(lUi, "centerTooltips", lTooltip);
            Engine.SetField(lUi, "implementations", new List<PlateUiImpl> { lPlate.AddComponent<FloorPlate>(), lPlate.AddComponent<StandingPlate>() });
            Engine.SetField(aPlate, "defaultTemplate", Resources.Load<Template>("Plate/DefaultTemplate"));
            Engine.SetField(aPlate, "palettes", new List<PaletteMapItem>
            {
                new PaletteMapItem { Type = PaletteType.Default, palette = Resources.Load<Palette>("Plate/DefaultPalette") }
            });
            Engine.SetField(aPlate, "defaultActions", lPlate.AddComponent<DefaultPlateActions>());
            Engine.SetField(aPlate, "localization", Resources.Load<PlateButtonLocalization>("Plate/ButtonLocalization"));

            GameObject lRig = new GameObject("Viewer");
            lRig.SetActive(false);
            lRig.tag = "MainCamera";
            lRig.AddComponent<Camera>();
            lRig.AddComponent<CardboardHead>();
            lRig.AddComponent<EventSystem>();
            lRig.AddComponent<ViewerInteraction>();
            Selector lSelector = lRig.AddComponent<Selector>();
            lSelector.GetComponent<BoxCollider>().isTrigger = true;
            lSelector.GetComponent<Rigidbody>().isKinematic = true;
            lRig.AddComponent<CardboardSurrogate>();
            T lViewer = lRig.AddComponent<T>();
            Engine.SetField(lRig.GetComponent<CommonViewerUi>(), "plateUi", lUi);
            aCompose?.Invoke(lViewer);
            Assert.Equal(0, SerializationOptionsInjector.Apply(lRig));
            Assert.Equal(0, SerializationOptionsInjector.Apply(lPlate));
            lRig.SetActive(true);
            lPlate.SetActive(true);
            return lViewer;
        }
    }
}

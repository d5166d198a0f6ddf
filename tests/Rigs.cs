/*
 * Builds by hand the scene objects that the tests need but no loaded scene provides: the
 * crosshair, the viewer rig with its floor plate, and the information panel. Each builder creates
 * its objects inactive or leaves activation to the caller, then fills private serialized fields by
 * name through Engine.SetField, so the components wake with their references in place. Look,
 * Trigger and Press then drive a built rig one input at a time, stepping the engine where a frame
 * is needed to apply the input.
 */
using System.Collections.Generic;
using Crosshair;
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
        /// <summary>
        /// Creates an empty object parented under aParent, so it is active in the hierarchy only
        /// while aParent is.
        /// </summary>
        public static GameObject Child(GameObject aParent, string aName)
        {
            GameObject lChild = new GameObject(aName);
            lChild.transform.parent = aParent.transform;
            return lChild;
        }

        /// <summary>
        /// Shorthand for a named child that carries one new component of type T, which is returned
        /// for wiring.
        /// </summary>
        public static T Add<T>(GameObject aParent, string aName) where T : Component
        {
            return Child(aParent, aName).AddComponent<T>();
        }

        /// <summary>The crosshair (adapter on aRoot, one reticle), as a scene holds it; aRoot is activated by the caller.</summary>
        public static CrosshairUi Crosshair(GameObject aRoot)
        {
            CrosshairAdapter lAdapter = aRoot.AddComponent<CrosshairAdapter>();
            CrosshairUi lUi = Add<CrosshairUi>(aRoot, "Reticle");
            // The reticle's ImageFader is looked up rather than added, then given an Image added
            // on the same object.
            Engine.SetField(lUi.GetComponent<ImageFader>(), "image", lUi.gameObject.AddComponent<Image>());
            Engine.SetField(lUi, "animator", ReticleAnimator(lUi.gameObject));
            // The adapter gets a one-element reticle list, and the interaction map below gives
            // selection the plain crosshair and information the eye.
            Engine.SetField(lAdapter, "crosshairUi", new List<CrosshairUi> { lUi });
            Engine.SetField(lAdapter, "palettes", Resources.Load<CrosshairPalettes>("Crosshair/Palettes"));
            Engine.SetField(lAdapter, "viewerCrosshairTypes", new List<ViewerInteractionCrosshairType>
            {
                new ViewerInteractionCrosshairType { InteractionType = ViewerInteractionType.Selection, CrosshairType = CrosshairType.Crosshair },
                new ViewerInteractionCrosshairType { InteractionType = ViewerInteractionType.Information, CrosshairType = CrosshairType.Eye }
            });
            return lUi;
        }

        /// <summary>The reticle's Animator, with the controller whose change clip swaps the sprite.</summary>
        public static Animator ReticleAnimator(GameObject aReticle)
        {
            Animator lAnimator = aReticle.AddComponent<Animator>();
            lAnimator.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Crosshair/ReticleController");
            return lAnimator;
        }

        /// <summary>An object with one component, its fields set before it wakes.</summary>
        public static T Compose<T>(string aName, params (string, object)[] aFields) where T : Component
        {
            GameObject lObject = new GameObject(aName);
            // Deactivating before AddComponent defers the component's Awake and OnEnable until
            // SetActive(true), so both see the injected fields.
            lObject.SetActive(false);
            T lComponent = lObject.AddComponent<T>();
            foreach ((string lField, object lValue) in aFields)
            {
                Engine.SetField(lComponent, lField, lValue);
            }
            lObject.SetActive(true);
            return lComponent;
        }

        /// <summary>The VR rig (head, gaze, viewer) and its plate (floor plate, 6 buttons), as a scene holds them.</summary>
        public static Viewer Shell(out PlateAdapter aPlate)
        {
            // Uses the base Viewer and ViewerInteraction with nothing extra composed.
            return Shell<Viewer, ViewerInteraction>(out aPlate, null);
        }

        /// <summary>The rig with a scene's own viewer; aCompose adds to the rig before its fields are injected.</summary>
        public static TViewer Shell<TViewer>(out PlateAdapter aPlate, System.Action<GameObject> aCompose = null) where TViewer : Viewer
        {
            // Adapts the GameObject callback to a viewer callback; when aCompose is null, the ?.
            // operator makes the call a no-op.
            return Shell<TViewer, ViewerInteraction>(out aPlate, v => aCompose?.Invoke(v.gameObject));
        }

        /// <summary>The rig with a scene's own viewer and interaction; aCompose sets the viewer's fields before it wakes.</summary>
        public static TViewer Shell<TViewer, TInteraction>(out PlateAdapter aPlate, System.Action<TViewer> aCompose)
            where TViewer : Viewer where TInteraction : ViewerInteraction
        {
            GameObject lPlate = new GameObject("Plate");
            // The plate stays inactive until the rig is complete, so none of its components wake
            // half-wired.
            lPlate.SetActive(false);
            PlateUi lUi = lPlate.AddComponent<PlateUi>();
            aPlate = lPlate.AddComponent<PlateAdapter>();
            List<PlateButton> lButtons = new List<PlateButton>();
            for (int i = 0; i < PlateUi.QtyButtonPerPage; i++)
            {
                AlphaButton lButton = Add<AlphaButton>(lPlate, "Button" + i);
                lButton.targetGraphic = lButton.GetComponent<Image>();
                // Both copies are required: a lambda cannot capture an out parameter, and
                // capturing i itself would make every listener read the value left after the loop,
                // PlateUi.QtyButtonPerPage, instead of its own index.
                int lIndex = i;
                PlateAdapter lAdapter = aPlate;
                lButton.onClick.AddListener(() => lAdapter.OnButtonPressed(lIndex));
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
            // The floor and standing layouts are both registered as implementations on the same
            // plate object.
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
            // The MainCamera tag is what Camera.main looks up.
            lRig.tag = "MainCamera";
            lRig.AddComponent<Camera>();
            lRig.AddComponent<CardboardHead>();
            lRig.AddComponent<EventSystem>();
            lRig.AddComponent<TInteraction>();
            Selector lSelector = lRig.AddComponent<Selector>();
            // A trigger collider on a kinematic body reports overlaps without being pushed by
            // physics.
            lSelector.GetComponent<BoxCollider>().isTrigger = true;
            lSelector.GetComponent<Rigidbody>().isKinematic = true;
            lRig.AddComponent<CardboardSurrogate>();
            TViewer lViewer = lRig.AddComponent<TViewer>();
            Engine.SetField(lRig.GetComponent<CommonViewerUi>(), "plateUi", lUi);
            // aCompose runs while the rig is still inactive, after the viewer and plate UI are
            // wired but before the injector runs.
            aCompose?.Invoke(lViewer);
            // The test fails unless SerializationOptionsInjector.Apply returns 0 for the rig and
            // for the plate; only after that are the rig and then the plate activated.
            Assert.Equal(0, SerializationOptionsInjector.Apply(lRig));
            Assert.Equal(0, SerializationOptionsInjector.Apply(lPlate));
            lRig.SetActive(true);
            lPlate.SetActive(true);
            return lViewer;
        }

        /// <summary>The information panel (fader, title, content, pages), inactive until the caller activates aRoot.</summary>
        public static GenericInformationPanel Panel(GameObject aRoot, Viewer aViewer)
        {
            GenericInformationPanel lPanel = aRoot.AddComponent<GenericInformationPanel>();
            // The panel receives the rig's CardboardSurrogate, so aViewer must come from Shell or
            // otherwise carry one.
            Engine.SetField(lPanel, "CardboardSurrogate", aViewer.GetComponent<CardboardSurrogate>());
            Engine.SetField(lPanel, "fader", aRoot.AddComponent<CanvasGroupFader>());
            CanvasGroup lCanvas = Add<CanvasGroup>(aRoot, "Canvas");
            Engine.SetField(aRoot.GetComponent<CanvasGroupFader>(), "canvasGroup", lCanvas);
            Engine.SetField(lPanel, "title", Add<Text>(lCanvas.gameObject, "Title"));
            Engine.SetField(lPanel, "content", Add<Text>(lCanvas.gameObject, "Content"));
            Engine.SetField(lPanel, "dontShowAgainCheckbox", Add<Toggle>(lCanvas.gameObject, "DontShowAgain"));
            // The canvas transform doubles as the panel's rotator.
            Engine.SetField(lPanel, "rotator", lCanvas.transform);
            Engine.SetField(lPanel, "crosshairUiHovers", new List<Crosshair.CrosshairUiHover> { Add<Crosshair.CrosshairUiHover>(aRoot, "Hover") });
            return lPanel;
        }

        /// <summary>Turns the head (degrees) and runs the frame that applies it.</summary>
        public static void Look(float aYaw, float aPitch = 0f)
        {
            Cardboard.SDK.SetHeadRotation(aYaw, aPitch);
            // One Engine.Step lets the rig take the new head rotation before the caller checks
            // anything.
            Engine.Step();
        }

        /// <summary>
        /// Presses the Cardboard trigger and steps one frame so the press is processed.
        /// </summary>
        public static void Trigger()
        {
            Cardboard.SDK.PressTrigger();
            Engine.Step();
        }

        /// <summary>Presses the plate's button of that type on its first page.</summary>
        public static void Press(PlateAdapter aPlate, ButtonType aType)
        {
            for (int i = 0; i < PlateUi.QtyButtonPerPage; i++)
            {
                // Only page 0 is searched, slots from 0 upward, and the first match wins; the
                // adapter is called directly rather than through the button's onClick.
                if (aPlate.Template.GetButtonType(i, 0) == aType)
                {
                    aPlate.OnButtonPressed(i);
                    return;
                }
            }
            // Reaching here means no slot on the first page holds aType, which fails the test with
            // the type's name.
            Assert.Fail(aType + " is not on the plate");
        }
    }
}

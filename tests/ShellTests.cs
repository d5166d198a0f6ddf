/*
 * Tests the viewer shell's shared pieces outside any minigame: crosshair sprite changes, the
 * plate's buttons, help panels with their don't-show-again memory, the alignment arrow and the
 * float fader. Each test builds only what it needs with Rigs and Engine.SetField, usually on an
 * inactive root that is activated once wired, then advances simulated time with Engine.Run or
 * Engine.Step and checks what is visible. The first-time help test also relies on a dismissal
 * persisting across scene loads until TutorialsResetter brings the help back.
 */
using System.Collections.Generic;
using BelmeZa;
using Crosshair;
using Fading;
using Plate;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class ShellTests : EngineTest
    {
        /// <summary>A scene part that asks the crosshair for a temporary type for one frame.</summary>
        private class Feedback : MonoBehaviour, CrosshairVisibility
        {
            /// <summary>
            /// Set by a test; the getter reads it once and clears it, so each request is seen by a
            /// single query.
            /// </summary>
            public TemporaryCrosshair? Pending;

            public CrosshairState CrosshairState
            {
                get
                {
                    CrosshairState lState = new CrosshairState { TemporaryCrosshairType = Pending };
                    Pending = null;
                    return lState;
                }
            }
        }

        [Fact]
        public void TheCrosshairFollowsTheInteractionModeAndATemporaryTypeReverts()
        {
            // The plate is discarded; only the viewer's interaction type matters here.
            Viewer lViewer = Rigs.Shell(out PlateAdapter _);
            GameObject lRoot = new GameObject("Crosshair");
            lRoot.SetActive(false);
            // The root is activated only once Feedback and the crosshair are both on it.
            Feedback lFeedback = lRoot.AddComponent<Feedback>();
            CrosshairUi lUi = Rigs.Crosshair(lRoot);
            lRoot.SetActive(true);
            Image lImage = lUi.GetComponent<Image>();

            Engine.Run(0.6f);
            Assert.Equal("Crosshair", lImage.sprite.name);
            Assert.Equal(1f, lImage.color.a);

            // Switching to Information plays a change clip: the old sprite still shows at 0.1 s
            // and the new one by 0.4 s.
            lViewer.InteractionType = ViewerInteractionType.Information;
            Engine.Run(0.1f);
            Assert.Equal("Crosshair", lImage.sprite.name); // the change clip swaps it midway
            Engine.Run(0.3f);
            Assert.Equal("Eye", lImage.sprite.name);

            lViewer.InteractionType = ViewerInteractionType.Viewing; // no type of its own: Eye stays
            // A one-second temporary type shows within 0.4 s and has reverted to Eye by 1.6 s in
            // total.
            lFeedback.Pending = new TemporaryCrosshair { CrosshairType = CrosshairType.PositiveFeedback, Time = 1f };
            Engine.Run(0.4f);
            Assert.Equal("PositiveFeedback", lImage.sprite.name);
            Engine.Run(1.2f);
            Assert.Equal("Eye", lImage.sprite.name);
        }

        [Fact]
        public void PlateButtonsRaiseTheirEventAndMuteHelpAndHomeAct()
        {
            // The Home check listens on ScreenManager.OnLevelChange, so a UnityScreenManager is
            // put in the scene first.
            new GameObject("ScreenManager").AddComponent<UnityScreenManager>();
            Rigs.Shell(out PlateAdapter lPlate);
            List<string> lPressed = new List<string>();
            lPlate.ButtonPressed += aArgs => lPressed.Add(aArgs.ButtonType.ToString());
            bool lMutePressed = false;
            lPlate.MutePressed += () => lMutePressed = true;
            List<string> lLevels = new List<string>();
            // Kept in a variable so it can be removed from the static event before the asserts,
            // leaving no listener behind for other tests.
            System.Action<string> lOnLevel = aLevel => lLevels.Add(aLevel);
            ScreenManager.OnLevelChange += lOnLevel;
            Engine.Step();

            // By index, 2 is mute, 1 help and 0 home, as the recorded ButtonType names show.
            lPlate.OnButtonPressed(2);
            lPlate.OnButtonPressed(1); // help with no panel in the scene: logged, nothing shown
            lPlate.OnButtonPressed(0);
            ScreenManager.OnLevelChange -= lOnLevel;

            Assert.Equal(new[] { "Mute", "Help", "Home" }, lPressed);
            Assert.True(lMutePressed);
            // Mute sets the listener volume to zero, Home asks for the VR menu scene, and the
            // viewer's interaction is left disabled.
            Assert.Equal(0f, AudioListener.volume);
            Assert.Equal(new[] { ESceneMap.Value[EScene.VRMenu].name }, lLevels);
            Assert.False(Object.FindObjectOfType<ViewerInteraction>().Enabled);
        }

        [Fact]
        public void HelpShowsThePanelPagedUntilTheNextTriggerAndDontShowAgainIsRemembered()
        {
            Viewer lViewer = Rigs.Shell(out PlateAdapter lPlate);
            GameObject lRoot = new GameObject("Panel");
            // Inactive until the panel, its fader, texts, checkbox and help source are all wired.
            lRoot.SetActive(false);
            GenericInformationPanel lPanel = lRoot.AddComponent<GenericInformationPanel>();
            Engine.SetField(lPanel, "CardboardSurrogate", lViewer.GetComponent<CardboardSurrogate>());
            Engine.SetField(lPanel, "fader", lRoot.AddComponent<CanvasGroupFader>());
            CanvasGroup lCanvas = Rigs.Add<CanvasGroup>(lRoot, "Canvas");
            Engine.SetField(lRoot.GetComponent<CanvasGroupFader>(), "canvasGroup", lCanvas);
            Text lContent = Rigs.Add<Text>(lCanvas.gameObject, "Content");
            Engine.SetField(lPanel, "title", Rigs.Add<Text>(lCanvas.gameObject, "Title"));
            Engine.SetField(lPanel, "content", lContent);
            Toggle lDontShow = Rigs.Add<Toggle>(lCanvas.gameObject, "DontShowAgain");
            Engine.SetField(lPanel, "dontShowAgainCheckbox", lDontShow);
            Engine.SetField(lPanel, "rotator", lCanvas.transform);
            Engine.SetField(lPanel, "crosshairUiHovers", new List<CrosshairUiHover> { Rigs.Add<CrosshairUiHover>(lRoot, "Hover") });
            SceneHelpSource lHelp = lRoot.AddComponent<SceneHelpSource>();
            InformationPanelData lData = new InformationPanelData();
            LocalizableString lTitle = new LocalizableString();
            Engine.SetField(lTitle, "id", "PANEL_HELP_TITLE");
            LocalizablePages lPages = new LocalizablePages();
            // The pages id is a prefix: page n shows the localized text of the id followed by a
            // two-digit index, as the _00 and _01 assertions show.
            Engine.SetField(lPages, "id", "PANEL_HELP_CONTENT");
            Engine.SetField(lData, "title", lTitle);
            Engine.SetField(lData, "content", new LocalizableString());
            Engine.SetField(lData, "pages", lPages);
            // Allows the panel to be dismissed forever, which is why the don't-show-again checkbox
            // is shown.
            Engine.SetField(lData, "canBeDismissedForever", true);
            Engine.SetField(lHelp, "panelData", lData);
            lRoot.SetActive(true);
            Engine.Step();

            // Button 1 is help; 0.6 s lets the panel fade fully in.
            lPlate.OnButtonPressed(1);
            Engine.Run(0.6f);
            Assert.True(lPanel.IsShown);
            Assert.Equal(1f, lCanvas.alpha);
            Assert.Equal(Localization.Get("PANEL_HELP_CONTENT_00"), lContent.text);
            lPanel.NextPage();
            Assert.Equal(Localization.Get("PANEL_HELP_CONTENT_01"), lContent.text);
            Assert.True(lDontShow.gameObject.activeSelf);
            // Ticking the box and then closing with a trigger records the help's Key as dismissed
            // forever, and the canvas object ends inactive after the fade-out.
            lDontShow.isOn = true;

            Cardboard.SDK.PressTrigger();
            Engine.Run(0.6f);

            Assert.False(lPanel.IsShown);
            Assert.False(lCanvas.gameObject.activeSelf);
            Assert.True(GenericInformationPanel.IsDimissedForever(lHelp.Key));
        }

        [Fact]
        public void HelpPressedOnThePlateByGazeAndTriggerStaysOpen()
        {
            Viewer lViewer = Rigs.Shell(out PlateAdapter lPlate);
            GameObject lRoot = new GameObject("Panel");
            lRoot.SetActive(false);
            GenericInformationPanel lPanel = Rigs.Panel(lRoot, lViewer);
            // The help source's panel data and title already exist, so only the title id is filled
            // in.
            InformationPanelData lData = Engine.GetField<InformationPanelData>(lRoot.AddComponent<SceneHelpSource>(), "panelData");
            Engine.SetField(Engine.GetField<LocalizableString>(lData, "title"), "id", "PANEL_HELP_TITLE");
            lRoot.SetActive(true);
            // A world-space canvas with a graphic raycaster makes the plate's buttons hittable by
            // gaze; at scale 0.002 a 120-unit step is 0.24 world units.
            lPlate.gameObject.AddComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            lPlate.gameObject.AddComponent<GraphicRaycaster>();
            lPlate.transform.position = new Vector3(0f, -1f, 1f);
            lPlate.transform.localScale = Vector3.one * 0.002f;
            for (int i = 0; i < PlateUi.QtyButtonPerPage; i++)
            {
                // Button1 sits at local (-180, 150), about 0.36 left of and 0.3 above the plate's
                // centre in world units.
                lPlate.transform.Find("Button" + i).localPosition = new Vector3((i - 2.5f) * 120f, 150f, 0f);
            }
            Engine.Step();

            // Yaw is atan2(x, z) and pitch atan2(y, horizontal length) of the vector to the help
            // button, so the vector need not be normalized.
            Vector3 lToHelp = lPlate.transform.Find("Button1").position - lViewer.transform.position;
            Rigs.Look(Mathf.Atan2(lToHelp.x, lToHelp.z) * Mathf.Rad2Deg,
                Mathf.Atan2(lToHelp.y, new Vector2(lToHelp.x, lToHelp.z).magnitude) * Mathf.Rad2Deg);
            Rigs.Trigger();
            Engine.Run(0.6f);

            Assert.True(lPanel.IsShown);
        }

        /// <summary>A scene with the panel and a scene help that shows itself the first time (the landing's tutorial).</summary>
        private static void HelpScene()
        {
            Viewer lViewer = Rigs.Shell(out PlateAdapter _);
            GameObject lRoot = new GameObject("Panel");
            lRoot.SetActive(false);
            Rigs.Panel(lRoot, lViewer);
            SceneHelpSource lHelp = lRoot.AddComponent<SceneHelpSource>();
            FirstTimeHelp lFirstTime = Engine.GetField<FirstTimeHelp>(lHelp, "firstTimeHelp");
            Engine.SetField(lFirstTime, "ShowFirstTime", true);
            Engine.SetField(lFirstTime, "PlayerPrefKey", FirstTimeHelp.FirstTimeHelpKey.LandingTutorial);
            InformationPanelData lData = Engine.GetField<InformationPanelData>(lHelp, "panelData");
            Engine.SetField(Engine.GetField<LocalizableString>(lData, "title"), "id", "PANEL_HELP_TITLE");
            Engine.SetField(lData, "canBeDismissedForever", true);
            lRoot.SetActive(true);
        }

        /// <summary>
        /// Each call loads Landing, which runs HelpScene to rebuild it, so a different result on a
        /// later visit comes from state kept outside the scene.
        /// </summary>
        private static bool VisitShowsHelp()
        {
            Application.LoadLevel("Landing");
            Engine.Run(0.6f);
            return Object.FindObjectOfType<GenericInformationPanel>().IsShown;
        }

        [Fact]
        public void FirstTimeHelpShowsOnEachVisitUntilDismissedForeverAndTheResetterBringsItBack()
        {
            // Registers HelpScene as the builder of the Landing scene.
            Engine.RegisterScene("Landing", HelpScene);
            Assert.True(VisitShowsHelp());
            Object.FindObjectOfType<Toggle>().isOn = true; // don't show again
            Rigs.Trigger();
            Assert.False(Object.FindObjectOfType<GenericInformationPanel>().IsShown);

            Assert.False(VisitShowsHelp());
            new GameObject("Settings").AddComponent<TutorialsResetter>().ResetTutorials();
            Assert.True(VisitShowsHelp());
        }

        [Fact]
        public void TheArrowPointsAtATargetOutOfViewAndFadesOutOnceTheTargetIsInView()
        {
            Viewer lViewer = Rigs.Shell(out PlateAdapter _);
            GameObject lUi = Rigs.Child(lViewer.gameObject, "Arrow");
            lUi.SetActive(false);
            // The arrow sits one unit in front of the head.
            lUi.transform.localPosition = new Vector3(0f, 0f, 1f);
            MinigameAlignment.AlignmentArrow lArrow = lUi.AddComponent<MinigameAlignment.AlignmentArrow>();
            ImageFader[] lHalves = { Rigs.Add<ImageFader>(lUi, "Left"), Rigs.Add<ImageFader>(lUi, "Right") };
            foreach (ImageFader lHalf in lHalves)
            {
                Engine.SetField(lHalf, "image", lHalf.gameObject.AddComponent<Image>());
            }
            Engine.SetField(lArrow, "leftFader", lHalves[0]);
            Engine.SetField(lArrow, "rightFader", lHalves[1]);
            GameObject lLander = new GameObject("Lander");
            MinigameAlignment.ExteriorModule lModule = lLander.AddComponent<MinigameAlignment.ExteriorModule>();
            Engine.SetField(lModule, "animations", lLander.AddComponent<MinigameAlignment.ExteriorModuleAnimations>());
            Engine.SetField(lModule, "parts", new List<MinigameAlignment.ExteriorModulePart>());
            Engine.SetField(lModule, "arrowFollowTarget", Rigs.Child(lLander, "ArrowPoint"));
            lLander.transform.position = new Vector3(-10f, 10f, 0f); // up and to the left
            lUi.SetActive(true);

            lArrow.AddTarget(lModule);
            Engine.Run(0.6f);
            // While the target is out of view both halves fade fully in, and 135° about z points
            // the arrow up and to the left.
            Assert.Equal(new[] { 1f, 1f }, new[] { lHalves[0].GetFloat(), lHalves[1].GetFloat() });
            Assert.Equal(135f, lHalves[0].transform.localRotation.eulerAngles.z, 2);

            // Yaw -90 with pitch 45 looks along (-1, 1, 0), straight at the lander at (-10, 10,
            // 0), so both halves fade out.
            Rigs.Look(-90f, 45f);
            Engine.Run(0.6f);
            Assert.Equal(new[] { 0f, 0f }, new[] { lHalves[0].GetFloat(), lHalves[1].GetFloat() });
        }

        [Fact]
        public void FadesReachTheirValuesAndCallBack()
        {
            FloatFader lFader = new GameObject("Fader").AddComponent<FloatFader>();
            List<string> lCalls = new List<string>();

            // The value starts at 0, so halfway through a one-second fade-in it is near 0.5; each
            // callback receives the fader at the value its fade ended on.
            lFader.FadeIn(1f, aFader => lCalls.Add("in " + aFader.GetFloat()));
            Engine.Run(0.5f);
            Assert.InRange(lFader.GetFloat(), 0.4f, 0.6f);
            Engine.Run(0.6f);
            lFader.FadeOut(0.5f, aFader => lCalls.Add("out " + aFader.GetFloat()));
            Engine.Run(0.6f);
            // The second callback fires at the peak (1) and the first at the end (0), which is why
            // "mid" comes before "done".
            lFader.FadeInThenFadeOut(1f, aFader => lCalls.Add("done " + aFader.GetFloat()), aFader => lCalls.Add("mid " + aFader.GetFloat()));
            Engine.Run(1.1f);

            Assert.Equal(new[] { "in 1", "out 0", "mid 1", "done 0" }, lCalls);
        }
    }
}

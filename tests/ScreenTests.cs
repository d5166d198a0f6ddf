/*
 * Tests the screen and popup layers and the scene-level presentation around them. ScreenPrefab
 * registers a minimal screen prefab with the engine's resources so ScreenManager can instantiate
 * it from an RData. The other tests load registered player scenes, or one built inline, and check
 * the splash hand-off, the popup queue order, and the orientation and camera settings applied by a
 * scene's theme.
 */
using System.Collections.Generic;
using BelmeZa;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class ScreenTests : EngineTest
    {
        private static RData ScreenPrefab(string aName, System.Type aScreenType)
        {
            GameObject lPrefab = Engine.CreatePrefab(aName);
            lPrefab.AddComponent(aScreenType);
            lPrefab.AddComponent<GraphicRaycaster>();
            Engine.RegisterResource("Screens/" + aName, lPrefab);
            return new RData("Screens", aName, typeof(GameObject));
        }

        [Fact]
        public void AScreenOnAHigherLayerTakesTheInputUntilItIsHidden()
        {
            ScreenManager lManager = new GameObject("ScreenManager").AddComponent<UnityScreenManager>();
            RData lMenu = ScreenPrefab("Menu", typeof(UIScreen));
            List<string> lChanges = new List<string>();
            // The first change has no old screen, and string concatenation turns null into empty
            // text, so it records " > Menu".
            System.Action<RData, RData> lOnChange = (aOld, aNew) => lChanges.Add(aOld + " > " + aNew.name);
            ScreenManager.OnScreenChangeBegin += lOnChange;

            lManager.ChangeScreen(lMenu);
            // Only the menu exists at this point, so this finds its raycaster.
            GraphicRaycaster lMenuRaycaster = Object.FindObjectOfType<GraphicRaycaster>();
            UIScreen lDialog = lManager.ShowScreen(ScreenPrefab("Dialog", typeof(UIScreen)), null, lManager.GetLayerByName("Popup"));
            // The event is static, so the handler is removed before any assertion can fail and
            // leave it attached for later tests.
            ScreenManager.OnScreenChangeBegin -= lOnChange;

            // A single entry shows that showing a screen on the Popup layer does not raise the
            // change event.
            Assert.Equal(new[] { " > Menu" }, lChanges);
            Assert.False(lMenuRaycaster.enabled);
            Assert.True(lDialog.GetComponent<GraphicRaycaster>().enabled);

            lManager.HideScreenLayer(lManager.GetLayerByName("Popup"));
            Engine.Step();

            Assert.True(lMenuRaycaster.enabled);
            // Unity's == reports a destroyed object as null while the C# reference is still set,
            // which Assert.Null would not accept.
            Assert.True(lDialog == null);
        }

        [Fact]
        public void PopupsShowByPriorityThenInTheOrderQueued()
        {
            Player.Scenes.Register();
            Application.LoadLevel("MenuV2");
            Engine.Step();
            PopupManager lPopups = PopupManager.Instance;
            List<string> lShown = new List<string>();
            lPopups.PopupChanged += aPopup => lShown.Add(aPopup == null ? "none" : aPopup.Title);

            // Expected trace: first is shown, urgent displaces it by priority, closing urgent
            // returns to first, closing first shows second, and closing that with the default
            // command leaves none, so the repeated second gets no entry of its own.
            lPopups.ShowPopup(new PopupData { Title = "first" });
            lPopups.ShowPopup(new PopupData { Title = "urgent", Priority = EPopupPriority.HIGH });
            lPopups.ShowPopup(new PopupData { Title = "second" });
            lPopups.ShowPopup(new PopupData { Title = "second" });
            Engine.Step();
            Assert.Equal("urgent", Object.FindObjectOfType<PopupScreen>().m_Title.text);
            lPopups.CloseCurrentPopup();
            lPopups.CloseCurrentPopup();
            lPopups.CloseCurrentPopupWithDefaultCommand();

            Assert.Equal(new[] { "first", "urgent", "first", "second", "none" }, lShown);
            Assert.False(lPopups.IsDisplayingPopup);
        }

        [Fact]
        public void TheSplashVideosEndLoadsTheMenuBehindTheCurtain()
        {
            Player.Scenes.Register();
            Application.LoadLevel(0);
            // Runs half a second past the splash video length so the menu load has completed.
            Engine.Run(Player.Scenes.SPLASH_VIDEO_LENGTH + 0.5f);

            Assert.Equal("MenuV2", Application.loadedLevelName);
            Canvas lCurtain = Object.FindObjectOfType<SplashCurtain>().GetComponent<Canvas>();
            // Right after the switch the curtain still covers the menu; two seconds later it is
            // disabled, with its CanvasGroup alpha at 0.
            Assert.True(lCurtain.enabled);
            Assert.Null(Object.FindObjectOfType<SplashManager>());

            Engine.Run(2f);

            Assert.False(lCurtain.enabled);
            Assert.Equal(0f, lCurtain.GetComponent<CanvasGroup>().alpha);
        }

        [Fact]
        public void ALoadedScenesThemeSetsTheOrientationAndTheCameras()
        {
            Player.Scenes.Register();
            Engine.RegisterScene("Themed", () =>
            {
                Player.Scenes.Spawner();
                CardboardTheme lTheme = new GameObject("Theme").AddComponent<CardboardTheme>();
                lTheme.forceOrientation = true;
                lTheme.orientation = DeviceManager.EScreenOrientation.LANDSCAPE;
                lTheme.clearType = CardboardTheme.ClearType.Color;
                lTheme.clearColor = Color.red;
                GameObject lRig = new GameObject("Rig");
                // The rig is built inactive so the theme setter's three cameras are set before it
                // wakes.
                lRig.SetActive(false);
                CardboardThemeSetter lSetter = lRig.AddComponent<CardboardThemeSetter>();
                foreach (string lField in new[] { "mainCamera", "leftCamera", "rightCamera" })
                {
                    Engine.SetField(lSetter, lField, new GameObject(lField).AddComponent<Camera>());
                }
                lRig.SetActive(true);
            });

            // Loading MenuV2 first puts the device in portrait, so the switch to landscape comes
            // from the themed scene.
            Application.LoadLevel("MenuV2");
            Engine.Step();
            Assert.True(DeviceManager.Instance.IsPortrait);
            Application.LoadLevel("Themed");
            Engine.Step();

            Assert.True(DeviceManager.Instance.IsLandscape);
            Assert.False(Screen.autorotateToPortrait);
            Assert.Equal(ScreenOrientation.AutoRotation, Screen.orientation);
            // Every camera found, including the setter's three, must take the theme's solid red
            // clear and a far plane of 5000.
            foreach (Camera lCamera in Object.FindObjectsOfType<Camera>())
            {
                Assert.Equal(CameraClearFlags.SolidColor, lCamera.clearFlags);
                Assert.Equal(Color.red, lCamera.backgroundColor);
                Assert.Equal(5000f, lCamera.farClipPlane);
            }
        }
    }
}

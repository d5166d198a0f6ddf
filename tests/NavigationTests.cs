/*
 * Drives whole scene loads through the engine and checks navigation: a menu choice followed by the
 * Cardboard trigger loads the museum behind a loading screen, back and home move through the scene
 * history, and the plate's home button works in demo mode. Each test starts from a scene loaded by
 * name, advances time with Engine.Step or Engine.Run, and reads the result from
 * Application.loadedLevelName and the navigation and device singletons.
 */
using BelmeZa;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class NavigationTests : EngineTest
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the player's scenes are registered again
        /// before every test runs.
        /// </summary>
        public NavigationTests()
        {
            Player.Scenes.Register();
        }

        [Fact]
        public void TheMenusTriggerInLandscapeLoadsTheChosenSceneBehindTheLoadingScreen()
        {
            Application.LoadLevel("MenuV2");
            Engine.Step();
            Object.FindObjectOfType<MainMenu>().OnMuseumClicked();
            Input.deviceOrientation = DeviceOrientation.LandscapeLeft;
            Engine.Step();
            Assert.True(DeviceManager.Instance.IsLandscape);
            Assert.True(Cardboard.SDK.VRModeEnabled);

            Cardboard.SDK.PressTrigger();
            // One second in, the loading screen is up but the old scene is still loaded; the next
            // five seconds let the load finish.
            Engine.Run(1f);
            Assert.NotNull(Object.FindObjectOfType<Loading>());
            Assert.Equal("MenuV2", Application.loadedLevelName);
            Engine.Run(5f);

            Assert.Equal("Museum", Application.loadedLevelName);
            Assert.Null(Object.FindObjectOfType<Loading>());
            Assert.False(NavigationManager.Instance.IsNavigating);
        }

        [Fact]
        public void BackReturnsToTheSceneLeftAndHomeClearsTheHistory()
        {
            Application.LoadLevel("SolarSystem");
            Engine.Step();
            ESceneMap.Value.VrLoadScene(EScene.MinigameGravity);
            Engine.Run(6f);
            Assert.Equal("MinigameGravity", Application.loadedLevelName);

            NavigationManager.Instance.GoBack();
            Engine.Run(6f);
            Assert.Equal("SolarSystem", Application.loadedLevelName);
            // SolarSystem was the first scene loaded, so after going back from it there is nothing
            // left to return to.
            Assert.False(NavigationManager.Instance.CanGoBack);

            ESceneMap.Value.VrLoadScene(EScene.Museum);
            Engine.Run(6f);
            NavigationManager.Instance.GoHome();
            Engine.Run(6f);
            Assert.Equal("MenuV2", Application.loadedLevelName);
            Assert.True(DeviceManager.Instance.IsPortrait);
            Assert.False(NavigationManager.Instance.CanGoBack);
        }

        [Fact]
        public void HomeOnThePlateInDemoModeLoadsTheMainMenu()
        {
            Application.LoadLevel("Museum");
            Engine.Step();
            Rigs.Shell(out Plate.PlateAdapter lPlate);
            Engine.Step();
            // The demo flag is static, so it is cleared in finally to keep a failing press from
            // leaving later tests in demo mode.
            DemoManager.IsInDemo = true;
            try
            {
                Rigs.Press(lPlate, Plate.ButtonType.Home);
                Engine.Run(6f);
            }
            finally
            {
                DemoManager.IsInDemo = false;
            }

            Assert.Equal("MenuV2", Application.loadedLevelName);
            Assert.NotNull(Object.FindObjectOfType<MainMenu>());
        }
    }
}

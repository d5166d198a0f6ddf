/*
 * Builds the older 2D menu scene by hand and tests its startup, screen changes, orientation
 * prompts and the swipe-gated link. Menu2DScene.Compose creates the manager and each screen
 * through Player.Scenes.Compose, then wires cross references once the objects exist. The tests
 * find objects by name, so those names must stay unique. Helpers treat a screen as shown when its
 * Canvas is enabled and read button local positions to follow the slide tweens. Swipe answers the
 * swipe gate's text prompt with simulated touches.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The older 2D menu scene as its scene file joins it: MenuManager (with the save and the viewer's
    /// trigger) and its named screens, each a Canvas of sliding MenuButtons, the portrait prompt
    /// (12.RemoveScreen), the headset prompt (RotateScreen) and the swipe gate (SwipeDetector). The
    /// scene's IAP_Manager is left to the one test that buys (MelteviaBillingManager starts once a run).
    /// </summary>
    internal static class Menu2DScene
    {
        public static MenuManager Compose()
        {
            MenuManager lMenu = Player.Scenes.Compose(new GameObject("MenuManager"), g =>
            {
                g.AddComponent<SaveController>();
                g.AddComponent<CardboardTriggerHandler>();
                MenuManager lManager = g.AddComponent<MenuManager>();
                // Both the normal next scene and the scene after an unlocked purchase point at the
                // VR menu.
                lManager.sceneToCall = EScene.VRMenu.ToString();
                lManager.iapUnlockedScene = EScene.VRMenu.ToString();
            }).GetComponent<MenuManager>();
            // Only the home screen is active on start. Each button gets a MenuButton, and its
            // Label child gets a localizer.
            Screen("1.HomeScreen", TweenDirection.LEFT, true, "StartBtn", "StoreBtn", "SoundBtn");
            lMenu.unlockScreen = Screen("2.UnlockScreen", TweenDirection.RIGHT, false, "TouchCodeBtn").gameObject;
            Screen("3.LaunchScreen", TweenDirection.RIGHT, false, "LaunchBtn");
            MenuScreen lInsert = Screen("5.InsertScreen", TweenDirection.UP, false, "InsertImage");
            lInsert.onSlideInObject = lMenu.gameObject;
            lInsert.onSlideInMessage = "setCheckForLandscape";
            Screen("7.BumperScreen", TweenDirection.DOWN, false, "BumperText");
            Screen("10.StoreScreen", TweenDirection.RIGHT, false, "BuyContent", "StoreBackBtn");
            // Found by name, so the unlock screen must already be composed. The first test shows
            // startup replacing this with the insert screen once both unlocks are saved.
            lMenu.onStartBtnScreen = GameObject.Find("2.UnlockScreen");
            MenuButton lSound = GameObject.Find("SoundBtn").GetComponent<MenuButton>();
            lSound.defaultText = "SOUND_ON";
            lSound.toggleText = "SOUND_OFF";
            lMenu.soundBtn = lSound;
            // No reference to this prompt is kept; the tests find it by name.
            Player.Scenes.Compose(new GameObject("12.RemoveScreen"), g =>
            {
                g.AddComponent<Canvas>();
                RemoveScreen lRemove = g.AddComponent<RemoveScreen>();
                lRemove.me = g.AddComponent<CanvasGroup>();
                lRemove.group = Player.Scenes.Child<CanvasGroup>(g, "Content");
                lRemove.black = Player.Scenes.Child<Image>(g, "Black");
            });
            lMenu.rotateScreen = Player.Scenes.Compose(new GameObject("RotateScreen"), g =>
            {
                g.AddComponent<Canvas>();
                RotateScreen lRotate = g.AddComponent<RotateScreen>();
                lRotate.group = g.AddComponent<CanvasGroup>();
                lRotate.eyeLeft = Player.Scenes.Child<CanvasGroup>(g, "SpinnerLeft");
                lRotate.eyeRight = Player.Scenes.Child<CanvasGroup>(g, "SpinnerRight");
                lRotate.blackBg = Player.Scenes.Child<Image>(g, "Black");
                lRotate.dividerLine = Player.Scenes.Child<Image>(g, "Divider");
                lRotate.animLeft = Player.Scenes.Child<CanvasGroup>(g, "AnimLeft");
                lRotate.animRight = Player.Scenes.Child<CanvasGroup>(g, "AnimRight");
                Player.Scenes.Child<LeverAnim>(lRotate.animLeft.gameObject, "Lever").gameObject.AddComponent<RectTransform>();
                Player.Scenes.Child<LeverAnim>(lRotate.animRight.gameObject, "Lever").gameObject.AddComponent<RectTransform>();
                lRotate.text1 = Player.Scenes.Child<Text>(g, "Text1");
                lRotate.text2 = Player.Scenes.Child<Text>(g, "Text2");
            });
            Player.Scenes.Compose(new GameObject("SwipeDetector"), g =>
            {
                g.AddComponent<Text>();
                g.AddComponent<Swiper>();
            });
            return lMenu;
        }

        /// <summary>
        /// Buttons are stacked 300 units apart in local y by index: the first sits at the origin,
        /// the second at (0, 300, 0). The tweens then add their horizontal or vertical offsets.
        /// </summary>
        private static MenuScreen Screen(string aName, TweenDirection aDirection, bool aActive, params string[] aButtons)
        {
            return Player.Scenes.Compose(new GameObject(aName), g =>
            {
                g.AddComponent<Canvas>();
                g.AddComponent<CanvasGroup>();
                MenuScreen lScreen = g.AddComponent<MenuScreen>();
                lScreen.activeOnStart = aActive;
                lScreen.tweenDirection = aDirection;
                for (int i = 0; i < aButtons.Length; i++)
                {
                    Button lButton = Player.Scenes.Child<Button>(g, aButtons[i]);
                    lButton.transform.localPosition = new Vector3(0f, 300f * i, 0f);
                    Player.Scenes.Child<Text>(lButton.gameObject, "Label").gameObject.AddComponent<VMTextFieldLocalizer>();
                    lButton.gameObject.AddComponent<MenuButton>();
                }
            }).GetComponent<MenuScreen>();
        }
    }

    public class Menu2DTests : EngineTest
    {
        private static MenuScreen Screen(string aName)
        {
            return GameObject.Find(aName).GetComponent<MenuScreen>();
        }

        private static bool Shown(string aName)
        {
            // A screen counts as shown when its Canvas is enabled, whether or not its object is
            // active.
            return GameObject.Find(aName).GetComponent<Canvas>().enabled;
        }

        private static Vector3 At(string aButton)
        {
            return GameObject.Find(aButton).transform.localPosition;
        }

        [Fact]
        public void StartUpReadsTheUnlocksAndSoundAndLaysOutTheHomeScreen()
        {
            // Saves the touch code and purchase unlocks with sound off, then resets the engine.
            // The save folder is put back so the freshly composed scene reads these values at
            // startup.
            SaveController.instance.TouchCodeSuccess();
            SaveController.instance.IAPPurchaseSuccess();
            SaveController.instance.SetSoundOn(false);
            string lSaves = Application.persistentDataPath;
            Engine.Reset();
            Application.persistentDataPath = lSaves;

            MenuManager lMenu = Menu2DScene.Compose();
            Engine.Run(0.5f);

            // With both unlocks saved, the unlock screen bypasses to the launch screen and Start
            // leads to the insert screen. Sound off gives toggle state 0, the SOUND_OFF label and
            // a muted listener, and the store button is not interactable. StoreBackBtn, the second
            // button of a hidden screen sliding in from the right, waits at (1620, 300).
            Assert.Same(GameObject.Find("3.LaunchScreen"), Screen("2.UnlockScreen").bypassToScreen);
            Assert.Equal("5.InsertScreen", lMenu.onStartBtnScreen.name);
            Assert.Equal(0, lMenu.soundBtn.toggleState);
            Assert.Equal("SOUND_OFF", GameObject.Find("SoundBtn/Label").GetComponent<Text>().text);
            Assert.Equal(0f, AudioListener.volume);
            Assert.False(GameObject.Find("StoreBtn").GetComponent<Button>().interactable);
            Assert.True(Shown("1.HomeScreen") && !Shown("10.StoreScreen") && !Shown("12.RemoveScreen"));
            Assert.Equal(new Vector3(1620f, 300f, 0f), At("StoreBackBtn"));
            // Sliding in the bypassed unlock screen makes the launch screen current and leaves the
            // unlock screen hidden.
            Screen("2.UnlockScreen").slideIn();
            Assert.Equal("3.LaunchScreen", Engine.GetField<GameObject>(lMenu, "currentScreen").name);
            Assert.False(Shown("2.UnlockScreen"));

            // Toggling turns the sound back on: the label, the saved flag and the listener volume
            // all follow.
            lMenu.toggleSound(lMenu.soundBtn);
            Assert.Equal("SOUND_ON", GameObject.Find("SoundBtn/Label").GetComponent<Text>().text);
            Assert.True(SaveController.instance.soundOn && AudioListener.volume == 1f);
        }

        [Fact]
        public void AScreenChangeSlidesTheButtonsOutThenTheNextOnesIn()
        {
            Menu2DScene.Compose();
            Engine.Step();

            // After 0.6 s the outgoing home buttons have moved 1620 left, StoreBtn from (0, 300)
            // to (−1620, 300). The store buttons are still off to the right and both canvases are
            // on. By 1.3 s the store buttons are in place and usable and the home canvas is off,
            // so the old buttons slide out before the new ones come in. A record of browsing the
            // store is also logged.
            Screen("1.HomeScreen").slideOut();
            Screen("10.StoreScreen").slideIn();
            Engine.Run(0.6f);
            Assert.Equal(new Vector3(-1620f, 300f, 0f), At("StoreBtn"));
            Assert.Equal(1620f, At("StoreBackBtn").x);
            Assert.True(Shown("1.HomeScreen") && Shown("10.StoreScreen"));

            Engine.Run(0.7f);
            Assert.Equal(new Vector3(0f, 300f, 0f), At("StoreBackBtn"));
            Assert.True(GameObject.Find("StoreBackBtn").GetComponent<Button>().interactable);
            Assert.False(Shown("1.HomeScreen"));
            Assert.Contains(Upsight.Records, r => r.call == "recordCustomEvent" && (string)r.args["eventName"] == "purchase.browse_store");
        }

        [Fact]
        public void ThePortraitPromptThenTheHeadsetPromptAndTheTriggerLoadTheVrMenu()
        {
            // The VR menu scene is registered so the final load can take place. Starting in
            // landscape shows the portrait prompt.
            Engine.RegisterScene(EScene.VRMenu.ToString());
            Input.deviceOrientation = DeviceOrientation.LandscapeLeft;
            MenuManager lMenu = Menu2DScene.Compose();
            Engine.Step();
            Assert.True(Shown("12.RemoveScreen"));

            // Turning to portrait hides the prompt within 1 s and sets the screen orientation to
            // portrait.
            Input.deviceOrientation = DeviceOrientation.Portrait;
            Engine.Run(1f);
            Assert.False(Shown("12.RemoveScreen"));
            Assert.Equal(ScreenOrientation.Portrait, UnityEngine.Screen.orientation);

            // Unlocking the purchase and pressing Start, then turning back to landscape, brings up
            // the headset prompt at full alpha.
            lMenu.unlockIap();
            lMenu.onStartBtn();
            Engine.Step();
            Input.deviceOrientation = DeviceOrientation.LandscapeLeft;
            Engine.Run(0.6f);
            Assert.True(Shown("RotateScreen"));
            Assert.Equal(1f, lMenu.rotateScreen.GetComponent<CanvasGroup>().alpha);

            // The trigger brings the left spinner to full alpha within 0.1 s, and the VR menu is
            // loaded within the next 2 s.
            Cardboard.SDK.PressTrigger();
            Engine.Run(0.1f);
            Assert.Equal(1f, GameObject.Find("SpinnerLeft").GetComponent<CanvasGroup>().alpha);
            Engine.Run(2f);
            Assert.Equal("VRMenu", Application.loadedLevelName);
        }

        /// <summary>Reads the gate's prompt and swipes as asked (or the other way) with as many fingers.</summary>
        private static void Swipe(bool aAsAsked)
        {
            Engine.Step();
            // The prompt is read for a direction word and a single-digit finger count. Any word
            // other than LEFT, RIGHT or UP maps to down.
            Match lPrompt = Regex.Match(GameObject.Find("SwipeDetector").GetComponent<Text>().text, @"swipe (\w+) with (\d)");
            Vector2 lWay = lPrompt.Groups[1].Value switch
            {
                "LEFT" => Vector2.left,
                "RIGHT" => Vector2.right,
                "UP" => Vector2.up,
                _ => Vector2.down
            };
            // Reversing the direction makes the swipe go the wrong way.
            if (!aAsAsked)
            {
                lWay = -lWay;
            }
            int lFingers = int.Parse(lPrompt.Groups[2].Value);
            // Every finger begins at (540, 960) in one step and moves 700 units together in the
            // next, so the gate sees a Began frame and then a Moved frame. Calling SetTouches with
            // no touches clears them afterwards.
            Touch[] lTouches = new Touch[lFingers];
            for (int i = 0; i < lFingers; i++)
            {
                lTouches[i] = new Touch { fingerId = i, position = new Vector2(540f, 960f), phase = TouchPhase.Began };
            }
            Input.SetTouches(lTouches);
            Engine.Step();
            for (int i = 0; i < lFingers; i++)
            {
                lTouches[i].position += lWay * 700f;
                lTouches[i].phase = TouchPhase.Moved;
            }
            Input.SetTouches(lTouches);
            Engine.Step();
            Input.SetTouches();
        }

        [Fact]
        public void ALinkOpensOnlyAfterTheAskedSwipe()
        {
            MenuManager lMenu = Menu2DScene.Compose();
            Engine.Step();
            Screen("1.HomeScreen").slideIn();

            lMenu.startUrlOpen("https://example.org/a");
            // A wrong-way swipe cancels the link. After 1 s no URL has opened, no component named
            // SwipeDetector is left on the object, and the home screen is still shown.
            Swipe(false);
            Engine.Run(1f);
            Assert.Null(Application.lastOpenedURL);
            Assert.Null(GameObject.Find("SwipeDetector").GetComponent("SwipeDetector"));
            Assert.True(Shown("1.HomeScreen"));

            // While the gate waits for 1.5 s the home screen is hidden. The asked swipe then opens
            // the second link, and the home screen returns within 1 s.
            lMenu.startUrlOpen("https://example.org/b");
            Engine.Run(1.5f);
            Assert.False(Shown("1.HomeScreen"));
            Swipe(true);
            Engine.Run(1f);
            Assert.Equal("https://example.org/b", Application.lastOpenedURL);
            Assert.True(Shown("1.HomeScreen"));
        }
    }
}

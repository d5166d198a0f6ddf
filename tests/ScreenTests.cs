using System.Collections.Generic;
using BelmeZa;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class ScreenTests : EngineTest
    {
        private static RData Screen(string aName, System.Type aScreenType)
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
            RData lMenu = Screen("Menu", typeof(UIScreen));
            List<string> lChanges = new List<string>();
            ScreenManager.OnScreenChangeBegin += (aOld, aNew) => lChanges.Add(aOld + " > " + aNew.name);

            lManager.ChangeScreen(lMenu);
            GraphicRaycaster lMenuRaycaster = Object.FindObjectOfType<GraphicRaycaster>();
            UIScreen lDialog = lManager.ShowScreen(Screen("Dialog", typeof(UIScreen)), null, lManager.GetLayerByName("Popup"));

            Assert.Equal(new[] { " > Menu" }, lChanges);
            Assert.False(lMenuRaycaster.enabled);
            Assert.True(lDialog.GetComponent<GraphicRaycaster>().enabled);

            lManager.HideScreenLayer(lManager.GetLayerByName("Popup"));
            Engine.Step();

            Assert.True(lMenuRaycaster.enabled);
            Assert.True(lDialog == null);
        }

        [Fact]
        public void PopupsShowByPriorityThenInTheOrderQueued()
        {
            new GameObject("ScreenManager").AddComponent<UnityScreenManager>();
            PopupManager lPopups = new GameObject("PopupManager").AddComponent<PopupManager>();
            GameObject lPrefab = Engine.CreatePrefab("Popup");
            PopupScreen lScreen = lPrefab.AddComponent<PopupScreen>();
            lScreen.m_Title = lPrefab.AddComponent<UILabel>();
            lScreen.m_ButtonList = new List<UIButton>();
            Engine.RegisterResource("Screens/Popup", lPrefab);
            lPopups.m_PopupPrefab = new RData("Screens", "Popup", typeof(GameObject));
            List<string> lShown = new List<string>();
            lPopups.PopupChanged += aPopup => lShown.Add(aPopup == null ? "none" : aPopup.Title);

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
            Engine.Run(Player.Scenes.SPLASH_VIDEO_LENGTH + 0.5f);

            Assert.Equal("MainMenu", Application.loadedLevelName);
            Canvas lCurtain = Object.FindObjectOfType<SplashCurtain>().GetComponent<Canvas>();
            Assert.True(lCurtain.enabled);
            Assert.Null(Object.FindObjectOfType<SplashManager>());

            Engine.Run(2f);

            Assert.False(lCurtain.enabled);
            Assert.Equal(0f, lCurtain.GetComponent<CanvasGroup>().alpha);
        }
    }
}

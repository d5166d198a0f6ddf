// The scenes the start composes, as the engine would load them from scene files: each scene's
// objects and the prefabs they reference, with their inspector values.
using System.Collections.Generic;
using BelmeZa;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// Register binds scene names to composers: Splash and MenuV2 to their own, and the name of
    /// each EScene value to Spawner alone, then registers the Loading and Popup screens and the
    /// SoundsPool as resources. Every composer begins with Spawner, which hands
    /// ApplicationManagerSpawner the manager prefab. That prefab is built lazily, once per
    /// Register, as ApplicationManager holding five manager prefabs. Compose builds each root
    /// inactive, fills it, runs SerializationOptionsInjector and only then activates it, so Unity's
    /// deferred Awake and OnEnable see the filled fields.
    /// </summary>
    public static class Scenes
    {
        /// <summary>The length of the intro video, in seconds.</summary>
        public const float SPLASH_VIDEO_LENGTH = 3f;

        private static GameObject s_ManagerPrefab;

        public static void Register()
        {
            s_ManagerPrefab = null;
            Engine.RegisterScene("Splash", ComposeSplash);
            Engine.RegisterScene("MenuV2", ComposeMainMenu);
            foreach (EScene lScene in System.Enum.GetValues(typeof(EScene)))
            {
                Engine.RegisterScene(lScene.ToString(), Spawner);
            }
            RegisterScreens();
        }

        /// <summary>The manager prefab: ApplicationManager with the manager prefabs it creates.</summary>
        public static GameObject ManagerPrefab
        {
            get
            {
                if (s_ManagerPrefab == null)
                {
                    s_ManagerPrefab = Engine.CreatePrefab("ApplicationManager");
                    ApplicationManager lManager = s_ManagerPrefab.AddComponent<ApplicationManager>();
                    Engine.SetField(lManager, "managerPrefabs", new List<GameObject>
                    {
                        Manager<UnityScreenManager>("ScreenManager", m => Engine.SetField(m, "m_LoadingScreen",
                            new RData("Screens", "Loading", typeof(GameObject)))),
                        Manager<DeviceManager>("DeviceManager", null),
                        Manager<PopupManager>("PopupManager", m => m.m_PopupPrefab = new RData("Screens", "Popup", typeof(GameObject))),
                        Manager<NavigationManager>("NavigationManager", null),
                        Manager<AudioManager>("AudioManager", null),
                    });
                }
                return s_ManagerPrefab;
            }
        }

        private static GameObject Manager<T>(string aName, System.Action<T> aSetUp) where T : Component
        {
            GameObject lPrefab = Engine.CreatePrefab(aName);
            T lManager = lPrefab.AddComponent<T>();
            aSetUp?.Invoke(lManager);
            return lPrefab;
        }

        /// <summary>The screen prefabs that ScreenManager shows, by their Resources path.</summary>
        private static void RegisterScreens()
        {
            GameObject lLoading = Engine.CreatePrefab("Loading");
            lLoading.AddComponent<Canvas>();
            lLoading.AddComponent<GraphicRaycaster>();
            lLoading.AddComponent<Loading>();
            Engine.RegisterResource("Screens/Loading", lLoading);

            GameObject lPopup = Engine.CreatePrefab("Popup");
            lPopup.AddComponent<Canvas>();
            lPopup.AddComponent<GraphicRaycaster>();
            PopupScreen lScreen = lPopup.AddComponent<PopupScreen>();
            lScreen.m_Title = Child<UILabel>(lPopup, "Title");
            lScreen.m_Description = Child<UILabel>(lPopup, "Description");
            lScreen.m_ButtonList = new List<UIButton>();
            lScreen.m_ButtonLabelList = new List<UILabel>();
            Engine.RegisterResource("Screens/Popup", lPopup);

            GameObject lSoundsPool = Engine.CreatePrefab("SoundsPool");
            lSoundsPool.AddComponent<SoundsPool>();
            Engine.RegisterResource("SoundsPool", lSoundsPool);
        }

        /// <summary>Every scene holds a spawner that creates the ApplicationManager once per run.</summary>
        public static void Spawner()
        {
            Compose(new GameObject("ApplicationManagerSpawner"), g => Engine.SetField(g.AddComponent<ApplicationManagerSpawner>(), "manager", ManagerPrefab));
        }

        /// <summary>Builds an object inactive, fills its injected fields, then activates it, as a scene load does.</summary>
        public static GameObject Compose(GameObject aRoot, System.Action<GameObject> aBuild)
        {
            aRoot.SetActive(false);
            aBuild(aRoot);
            SerializationOptionsInjector.Apply(aRoot);
            aRoot.SetActive(true);
            return aRoot;
        }

        public static T Child<T>(GameObject aParent, string aName) where T : Component
        {
            GameObject lChild = new GameObject(aName);
            lChild.transform.SetParent(aParent.transform, false);
            return lChild.AddComponent<T>();
        }

        private static void ComposeSplash()
        {
            Spawner();
            Compose(new GameObject("Splash"), g =>
            {
                g.AddComponent<MeshRenderer>();
                g.AddComponent<MediaPlayerCtrl>().clipLength = SPLASH_VIDEO_LENGTH;
                g.AddComponent<SplashManager>();
                Child<Canvas>(g, "Canvas").enabled = false;
            });
        }

        private static void ComposeMainMenu()
        {
            Spawner();
            Compose(new GameObject("Curtain"), g =>
            {
                g.AddComponent<Canvas>().enabled = false;
                g.AddComponent<CanvasGroup>();
                Child<Image>(g, "Black").color = Color.black;
                g.AddComponent<SplashCurtain>();
            });
            Compose(new GameObject("MainMenu"), g =>
            {
                g.AddComponent<Canvas>();
                g.AddComponent<GraphicRaycaster>();
                MainMenu lMenu = g.AddComponent<MainMenu>();
                lMenu.m_ScreenCameras.Add(Child<Camera>(g, "MenuCamera"));
                CardboardHead lHead = Child<CardboardHead>(g, "CardboardHead");
                lHead.gameObject.AddComponent<Camera>();
                lHead.gameObject.SetActive(false);
                GameObject lButtons = new GameObject("Buttons");
                lButtons.transform.SetParent(g.transform, false);
                MenuButton(lButtons, "SolarSystem", lMenu.OnSolarSystemClicked);
                MenuButton(lButtons, "Skydome", lMenu.OnSkydomeClicked);
                MenuButton(lButtons, "Museum", lMenu.OnMuseumClicked);
                MenuButton(lButtons, "AR", lMenu.OnARMenuClicked);
                Engine.SetField(lMenu, "m_CardboardHead", lHead);
                Engine.SetField(lMenu, "m_MenuButtonsContainer", lButtons);
                Engine.SetField(lMenu, "m_PlaceInViewerText", Child<Text>(g, "PlaceInViewer"));
            });
        }

        private static void MenuButton(GameObject aContainer, string aName, UnityEngine.Events.UnityAction aOnClick)
        {
            Child<Button>(aContainer, aName).onClick.AddListener(aOnClick);
        }
    }
}

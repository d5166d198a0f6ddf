/*
 * Keeps the layers from the LayerSettings resource, sorted by LayerId, each holding at most one
 * screen instantiated under this object. ShowScreen and HideScreenLayer swap a layer's screen,
 * then recompute input for all layers. LoadLevelRoutine runs level changes: it clears every layer,
 * and the loading screen plays its intro and waits for EndLoading. The scene then loads
 * asynchronously, and only after that do the outro and the completion callback run. Static events
 * announce screen changes on the first layer and level changes, before and after.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace BelmeZa
{
    /// <summary>
    /// Shows screens on layers (from the LayerSettings asset) and changes levels behind the loading
    /// screen. A layer that blocks input takes it from the layers under it.
    /// </summary>
    public class ScreenManager : MonoSingleton<ScreenManager>
    {
        public class Layer
        {
            public readonly LayerInfos m_Infos;
            public ScreenInfos m_Screen;

            public Layer(LayerInfos aInfos)
            {
                m_Infos = aInfos;
            }

            public string Name
            {
                get { return m_Infos.m_LayerName; }
            }
        }

        private const string LAYER_SETTINGS_PATH = "LayerSettings";
        private const string LOADING_LAYER = "Loading";

        public static event Action<string> OnLevelChange;
        public static event Action<string> OnLevelChanged;
        public static event Action<RData, RData> OnScreenChangeBegin;
        public static event Action<RData, RData> OnScreenChangeEnd;

        [SerializeField]
        private RData m_LoadingScreen;

        private readonly List<Layer> m_Layers = new List<Layer>();

        protected override void Init()
        {
            LayerSettings lSettings = Resources.Load<LayerSettings>(LAYER_SETTINGS_PATH);
            foreach (LayerInfos lInfos in lSettings.m_Layers)
            {
                m_Layers.Add(new Layer(lInfos));
            }
            // Ascending LayerId: index 0 is the layer ChangeScreen uses, and the last index is the
            // top for RefreshInputs.
            m_Layers.Sort((a, b) => a.m_Infos.LayerId.CompareTo(b.m_Infos.LayerId));
        }

        public Layer GetLayerByName(string aName)
        {
            return m_Layers.Find(l => l.Name == aName);
        }

        #region Screens

        /// <summary>
        /// Replaces the screen of the first layer. A scene reference loads that level as the new
        /// screen, behind the loading screen.
        /// </summary>
        public void ChangeScreen(RData aScreen)
        {
            // Requires at least one layer in LayerSettings.
            Layer lLayer = m_Layers[0];
            // The Begin and End events get the old and new references; old is null when the layer
            // was empty.
            RData lOld = lLayer.m_Screen != null ? lLayer.m_Screen.m_RData : null;
            if (OnScreenChangeBegin != null)
            {
                OnScreenChangeBegin(lOld, aScreen);
            }
            Action lEnd = () =>
            {
                if (OnScreenChangeEnd != null)
                {
                    OnScreenChangeEnd(lOld, aScreen);
                }
            };
            // Anything but a prefab is loaded as a level by name; on this path OnScreenChangeEnd
            // fires after the load, and the level events are not raised.
            if (aScreen.type != typeof(GameObject))
            {
                StartCoroutine(LoadLevelRoutine(aScreen.name, lEnd));
                return;
            }
            ShowScreen(aScreen, null, lLayer);
            lEnd();
        }

        public UIScreen ShowScreen(RData aScreen, object aArgs, Layer aLayer)
        {
            // Destroys the screen already on the layer, so a layer never holds two.
            HideScreenLayer(aLayer);
            GameObject lObject = (GameObject)Object.Instantiate(aScreen.target as GameObject, transform);
            ScreenInfos lInfos = new ScreenInfos { m_UIScreen = lObject.GetComponent<UIScreen>(), m_RData = aScreen };
            // Stored before InitInfos, so the layer already points at the screen while it
            // initializes.
            aLayer.m_Screen = lInfos;
            lInfos.m_UIScreen.InitInfos(aArgs);
            OnScreenFinishedLoading(lInfos);
            RefreshInputs();
            return lInfos.m_UIScreen;
        }

        public void HideScreenLayer(Layer aLayer)
        {
            if (aLayer == null || aLayer.m_Screen == null)
            {
                return;
            }
            // Destroy takes effect at the end of the frame, but the layer is cleared now and input
            // is recomputed without it.
            Destroy(aLayer.m_Screen.m_UIScreen.gameObject);
            aLayer.m_Screen = null;
            RefreshInputs();
        }

        /// <summary>From the top layer down, screens take input until a layer that blocks it.</summary>
        private void RefreshInputs()
        {
            bool lAllow = true;
            for (int i = m_Layers.Count - 1; i >= 0; i--)
            {
                ScreenInfos lScreen = m_Layers[i].m_Screen;
                if (lScreen == null)
                {
                    continue;
                }
                ChangeScreenInput(lScreen, lAllow);
                // Layers with no screen are skipped before this line, so an empty blocking layer
                // blocks nothing. Take Game, a blocking Popup and Loading, bottom to top, all
                // filled: Loading and Popup take input, Game does not.
                lAllow &= !m_Layers[i].m_Infos.m_BlockInputs;
            }
        }

        /// <summary>
        /// Hook for subclasses, called after the screen is initialized and before input is
        /// recomputed.
        /// </summary>
        protected virtual void OnScreenFinishedLoading(ScreenInfos aScreen)
        {
        }

        protected virtual void ChangeScreenInput(ScreenInfos aScreen, bool aAllowInput)
        {
            // The base only records the flag; subclasses can override to apply it.
            aScreen.m_AllowInput = aAllowInput;
        }

        #endregion

        #region Levels

        /// <summary>A screen reference changes the screen; a scene reference changes the level.</summary>
        public void ChangeLevel(RData aLevel)
        {
            if (aLevel.type == typeof(GameObject))
            {
                ChangeScreen(aLevel);
            }
            else
            {
                ChangeLevel(aLevel.name);
            }
        }

        public void ChangeLevel(string aLevelName)
        {
            if (OnLevelChange != null)
            {
                OnLevelChange(aLevelName);
            }
            StartCoroutine(LoadLevelRoutine(aLevelName, () =>
            {
                if (OnLevelChanged != null)
                {
                    OnLevelChanged(aLevelName);
                }
            }));
        }

        private IEnumerator LoadLevelRoutine(string aLevelName, Action aOnLoaded)
        {
            Debug.Log("Changing level to " + aLevelName);
            // Clears every layer, so no screen of the old level remains on a layer during the
            // change.
            foreach (Layer lLayer in m_Layers)
            {
                HideScreenLayer(lLayer);
            }
            UIScreenLoading lLoading = null;
            if (!RData.IsNullOrEmpty(m_LoadingScreen))
            {
                // Needs a layer named Loading; the screen's references to the previous and next
                // levels are built by name with the scene type.
                lLoading = (UIScreenLoading)ShowScreen(m_LoadingScreen, null, GetLayerByName(LOADING_LAYER));
                Debug.Log("Loading screen shown");
                lLoading.m_PreviousScreen = new RData(string.Empty, Application.loadedLevelName, typeof(Object));
                lLoading.m_NextScreen = new RData(string.Empty, aLevelName, typeof(Object));
                // Waits for the intro, then polls every frame until the screen calls EndLoading;
                // without a loading screen the level loads at once.
                yield return lLoading.StartIntro();
                while (!lLoading.IsLoadingDone)
                {
                    yield return null;
                }
            }
            // Resumes when the asynchronous load completes.
            yield return Application.LoadLevelAsync(aLevelName);
            Debug.Log("Level " + aLevelName + " loaded");
            if (lLoading != null)
            {
                lLoading.OnOutroDone();
                HideScreenLayer(GetLayerByName(LOADING_LAYER));
            }
            // Runs after the loading screen is hidden, so listeners see the new level.
            aOnLoaded();
        }

        #endregion
    }
}

/*
 * Main menu screen that starts in portrait and leads the user into a VR scene. A menu button only
 * records the chosen scene, hides the buttons and shows the place-in-viewer prompt. From then on,
 * Update watches the device orientation each frame. Landscape turns on Cardboard VR and turns off
 * the screen cameras, and portrait reverses this. A Cardboard trigger while the screen is in
 * landscape loads the recorded scene. The nullable mSceneToLoad is the only state shared between
 * the click handlers and Update.
 */
using BelmeZa;
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : VMScreen
{
    [SerializeField]
    private CardboardHead m_CardboardHead;

    [SerializeField]
    private GameObject m_MenuButtonsContainer;

    [SerializeField]
    private Text m_PlaceInViewerText;

    private LogWrapper m_Log;
    /// <summary>
    /// Stays null until a menu button is clicked, and Update does nothing while it is null.
    /// </summary>
    private EScene? mSceneToLoad;

    void Awake()
    {
        // Set in Awake, which Unity runs before Start, so the logger is ready before any button
        // handler can use it.
        m_Log = Debug.GetLogger(typeof(MainMenu));
    }

    protected override void Start()
    {
        base.Start();
        MonoSingleton<DeviceManager>.Instance.SetScreenToPortrait();

        // The prompt starts hidden so that only the menu buttons show until a scene is chosen.
        m_PlaceInViewerText.gameObject.SetActive(false);
    }

    public void OnSolarSystemClicked()
    {
        m_Log.Debug("[MAIN MENU] Solar System Clicked!");
        RequestSceneLoad(EScene.SolarSystem);
    }

    public void OnSkydomeClicked()
    {
        m_Log.Debug("[MAIN MENU] Skydome Clicked!");
        RequestSceneLoad(EScene.Skydome);
    }

    public void OnMuseumClicked()
    {
        m_Log.Debug("[MAIN MENU] Museum Clicked!");
        RequestSceneLoad(EScene.Museum);
    }

    public void OnARMenuClicked()
    {
        m_Log.Debug("[MAIN MENU] AR Menu Clicked!");
        RequestSceneLoad(EScene.ARMenu);
    }

    private void RequestSceneLoad(EScene aScene)
    {
        // Only records the choice; the scene is loaded later from Update, once the trigger is
        // pressed in landscape.
        mSceneToLoad = aScene;
        m_MenuButtonsContainer.SetActive(false);
        m_PlaceInViewerText.gameObject.SetActive(true);
    }

    void Update()
    {
        if (mSceneToLoad.HasValue)
        {
            var newOrientation = Input.deviceOrientation;

            // The Up and Right arrow keys override the sensor reading; GetKeyUp is true only on
            // the frame the key is released, so the override lasts for that single frame.
            if (Input.GetKeyUp(KeyCode.UpArrow)) {
                newOrientation = DeviceOrientation.Portrait;
            } else if (Input.GetKeyUp(KeyCode.RightArrow)) {
                newOrientation = DeviceOrientation.LandscapeLeft;
            }

            // Takes care of the case where the Cardboard trigger is pressed while the canvas is already in landscape
            if (Cardboard.SDK.Triggered && MonoSingleton<DeviceManager>.Instance.IsLandscape)
            {
                Debug.Log("Triggered while in Landscape mode! Invoking Done command.");

                // Disabling the component stops Update from running again, so the scene load is
                // requested only once, although the switch below still runs on this frame.
                MonoSingleton<DeviceManager>.Instance.SetScreenToLandscape();
                ESceneMap.Value.VrLoadScene(mSceneToLoad.Value);
                this.enabled = false;
            }

            // Orientations not listed here, such as face up or unknown, leave the current mode
            // unchanged, and the IsLandscape and IsPortrait checks make each switch happen only
            // once per change.
            switch (newOrientation)
            {
                case DeviceOrientation.LandscapeLeft:
                case DeviceOrientation.LandscapeRight:
                    if (!MonoSingleton<DeviceManager>.Instance.IsLandscape)
                    {
                        Debug.Log("Switching to Landscape");

                        // Entering VR turns on the Cardboard head and VR mode, hides the prompt
                        // and turns off this screen's cameras.
                        MonoSingleton<DeviceManager>.Instance.SetScreenToLandscape();
                        m_CardboardHead.gameObject.SetActive(true);
                        Cardboard.SDK.VRModeEnabled = true;
                        m_PlaceInViewerText.gameObject.SetActive(false);
                        EnableAllCameras(false);
                    }
                    break;

                case DeviceOrientation.Portrait:
                case DeviceOrientation.PortraitUpsideDown:
                    if (!MonoSingleton<DeviceManager>.Instance.IsPortrait)
                    {
                        Debug.Log("Switching to Portrait");

                        // Returning to portrait reverses the landscape steps and shows the prompt
                        // again.
                        MonoSingleton<DeviceManager>.Instance.SetScreenToPortrait();
                        Cardboard.SDK.VRModeEnabled = false;
                        EnableAllCameras(true);
                        m_CardboardHead.gameObject.SetActive(false);
                        m_PlaceInViewerText.gameObject.SetActive(true);
                    }
                    break;
            }
        }
    }
}

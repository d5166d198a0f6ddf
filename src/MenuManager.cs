/*
 * Drives the menu flow. Start calls findScreens, which gives each MenuScreen found the MenuButtons
 * among its children and lets it lay them out, then applies saved unlock and sound state from the
 * SaveController on this GameObject and sets the screen orientation. Screens report themselves
 * through setCurrentScreen and setLastScreen, and the bumper, URL and back paths use these to move
 * between screens. While checkForLandscape is set, Update shows rotateScreen in landscape, and a
 * tap, click or cardboard trigger then starts headsetReadyAndActive to load sceneToCall. The store
 * manager reports results through contentPackPurchaseSuccesful, contentPackPurchaseFailed and
 * restorePurchase, and unlockIap changes the start target and the scene to load.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class MenuManager : MonoBehaviour
{
    public int screenWidth;

    public int screenHeight;

    public GameObject menuHolder;

    /// <summary>
    /// Set by setCheckForLandscape and cleared by dismissCheckForLandscape; while true, Update
    /// handles landscape with rotateScreen instead of the remove screen.
    /// </summary>
    private bool checkForLandscape;

    public GameObject rotateScreen;

    /// <summary>
    /// Records whether rotateScreen is shown, so show and hide are sent once per change rather than
    /// every frame.
    /// </summary>
    private bool rotateScreenOn;

    /// <summary>
    /// Set by headsetReadyAndActive just before the load, so Update does not start it again after
    /// that.
    /// </summary>
    private bool arSceneCalled;

    public GameObject unlockScreen;

    public GameObject lastScreen;

    public string sceneToCall;

    private GameObject warningScreen;

    /// <summary>
    /// Records whether the warning screen is shown, so Update hides it only once, when the device
    /// returns to portrait.
    /// </summary>
    private bool removeScreenOn;

    private bool showTouchCode = true;

    public GameObject onStartBtnScreen;

    /// <summary>
    /// Set by debugSkipInsert and used up by the next Update that runs with checkForLandscape on.
    /// </summary>
    private bool skipInsert;

    public string iapUnlockedScene;

    public bool showDebug;

    private SaveController saveController;

    private GameObject currentScreen;

    private string urlToOpen;

    public MenuButton soundBtn;

    /// <summary>
    /// Static, so the value outlives this instance and scene loads; in this class only
    /// OverrideStartScreen writes it.
    /// </summary>
    [NonSerialized]
    public static string startScreenOverride;

    /// <summary>
    /// Set by handleCardboardTrigger and cleared at the end of every Update, so one trigger is seen
    /// by at most one Update.
    /// </summary>
    private bool cardboardTriggered;

    public virtual void Start()
    {
        // findScreens has to run first because it assigns saveController, which refreshStoreBtn
        // reads.
        this.findScreens();
        this.refreshStoreBtn();
    }

    public virtual void setLastScreen(GameObject lastScreenToUse)
    {
        this.lastScreen = lastScreenToUse;
    }

    public virtual void slideInLastScreen()
    {
        this.lastScreen.SendMessage("slideIn");
    }

    public virtual void setArScene(string scene)
    {
        this.sceneToCall = scene;
    }

    public virtual void OverrideStartScreen(string screenOverride)
    {
        Debug.Log(RuntimeServices.op_Addition("override:", screenOverride));
        MenuManager.startScreenOverride = screenOverride;
    }

    public virtual void findScreens()
    {
        MenuScreen[] screens = UnityEngine.Object.FindObjectsOfType(typeof(MenuScreen)) as MenuScreen[];
        for (int i = 0; i < screens.Length; i++)
        {
            // GoToStore makes 10.StoreScreen the only screen active on start; the flag is cleared
            // after the loop, so it affects a single call.
            if (SaveController.GoToStore)
            {
                if (screens[i].gameObject.name == "10.StoreScreen") screens[i].activeOnStart = true;
                else screens[i].activeOnStart = false;
            }
            // Each call rebuilds the button lists from scratch.
            screens[i].buttonStack = new UnityScript.Lang.Array(new object[0]);
            int tweenDirection = (int)screens[i].tweenDirection;
            // Enumerating a Transform yields only its direct children, so buttons nested deeper
            // are not added to the stack.
            IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(screens[i].transform);
            while (enumerator.MoveNext())
            {
                Transform transform = (Transform)enumerator.Current;
                MenuButton menuButton = (MenuButton)transform.GetComponent(typeof(MenuButton));
                UnityRuntimeServices.Update(enumerator, transform);
                if (menuButton)
                {
                    menuButton.tweenDirection = tweenDirection;
                    screens[i].buttonStack.push(menuButton);
                }
            }
            // processButtons runs after buttonStack is filled, because it positions and enables
            // exactly the buttons in that list.
            screens[i].processButtons();
        }
        SaveController.GoToStore = false;
        // The SaveController comes from this same GameObject; refreshStoreBtn, unlockIap,
        // toggleSound and the debug and reset methods use this field.
        this.saveController = (SaveController)this.GetComponent(typeof(SaveController));
        bool touchcodeScanned = this.saveController.touchcodeScanned;
        bool iapPurchased = this.saveController.iapPurchased;
        bool soundOn = this.saveController.soundOn;
        bool flag3 = touchcodeScanned;
        if (flag3) this.unlockTouchCode();
        bool flag4 = iapPurchased;
        if (flag4) this.unlockIap();
        bool flag5 = !soundOn;
        // Saved "sound off" is applied by toggling soundBtn; from toggleState 1 this gives state
        // 0, toggleText and SetSoundOn(false).
        if (flag5) this.toggleSound(this.soundBtn);
        // The warning screen is found by name here, before showRemoveScreen or hideRemoveScreen
        // use it.
        this.warningScreen = GameObject.Find("12.RemoveScreen");
        // Unknown counts as portrait. Only LandscapeLeft and LandscapeRight show the remove screen
        // and keep that orientation; anything else, such as face up, forces portrait.
        if (Input.deviceOrientation != DeviceOrientation.Portrait && Input.deviceOrientation != DeviceOrientation.Unknown)
        {
            if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
            {
                this.showRemoveScreen();
                Screen.orientation = ScreenOrientation.LandscapeLeft;
            }
            else if (Input.deviceOrientation == DeviceOrientation.LandscapeRight)
            {
                this.showRemoveScreen();
                Screen.orientation = ScreenOrientation.LandscapeRight;
            }
            else
            {
                this.hideRemoveScreen();
                Screen.orientation = ScreenOrientation.Portrait;
            }
        }
        else
        {
            this.hideRemoveScreen();
            Screen.orientation = ScreenOrientation.Portrait;
        }
    }

    public virtual void Update()
    {
        // With the landscape check on, turning to LandscapeLeft shows rotateScreen and turning
        // back to Portrait hides it; rotateScreenOn limits each message to one per change.
        if (this.checkForLandscape)
        {
            if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft && !this.rotateScreenOn)
            {
                Screen.orientation = ScreenOrientation.LandscapeLeft;
                this.rotateScreen.SendMessage("show");
                this.rotateScreenOn = true;
            }
            else if (Input.deviceOrientation == DeviceOrientation.Portrait && this.rotateScreenOn)
            {
                this.rotateScreen.SendMessage("hide");
                Screen.orientation = ScreenOrientation.Portrait;
                this.rotateScreenOn = false;
            }
            else if (this.skipInsert)
            {
                // The debug skip forces the landscape state without turning the device, then
                // clears itself.
                Screen.orientation = ScreenOrientation.LandscapeLeft;
                this.rotateScreen.SendMessage("show");
                this.rotateScreenOn = true;
                this.skipInsert = false;
            }
        }
        else if (Input.deviceOrientation == DeviceOrientation.Portrait && this.removeScreenOn)
        {
            // Outside the landscape check, turning back to portrait removes the warning that
            // findScreens showed.
            this.hideRemoveScreen();
            Screen.orientation = ScreenOrientation.Portrait;
        }
        // Once rotateScreen is up, a touch, a left click this frame or a cardboard trigger starts
        // the spinner delay before the scene load.
        if (this.rotateScreenOn && !this.arSceneCalled)
        {
            if (Input.touchCount > 0 || Input.GetMouseButtonDown(0) || this.cardboardTriggered) this.StartCoroutine_Auto(this.headsetReadyAndActive());
        }
        this.cardboardTriggered = false;
    }

    public virtual void handleCardboardTrigger()
    {
        this.cardboardTriggered = true;
    }

    public virtual void showRemoveScreen()
    {
        this.warningScreen.SendMessage("ShowScreen");
        this.removeScreenOn = true;
    }

    public virtual void hideRemoveScreen()
    {
        this.warningScreen.SendMessage("HideScreen");
        this.removeScreenOn = false;
    }

    public virtual void hideRemoveScreenOnComplete()
    {
        Debug.Log("hideRemoveScreenOnComplete");
        ((CanvasGroup)this.warningScreen.GetComponent(typeof(CanvasGroup))).alpha = 0f;
    }

    /// <summary>
    /// Shows the spinners, waits two seconds of scaled time, then marks the scene as called and
    /// loads sceneToCall by name.
    /// </summary>
    public virtual IEnumerator headsetReadyAndActive()
    {
        rotateScreen.SendMessage("showSpinners");
        yield return new WaitForSeconds(2f);
        arSceneCalled = true;
        Application.LoadLevel(sceneToCall);
    }

    public virtual void setCheckForLandscape()
    {
        this.checkForLandscape = true;
    }

    public virtual void dismissCheckForLandscape()
    {
        this.checkForLandscape = false;
    }

    public virtual void onStartBtn()
    {
        this.onStartBtnScreen.SendMessage("slideIn");
    }

    /// <summary>
    /// The start button target depends on how content was unlocked: this path leads to
    /// 3.LaunchScreen, and the one below leads to 5.InsertScreen.
    /// </summary>
    public virtual void setStartButtonTcUnlocked()
    {
        this.onStartBtnScreen = GameObject.Find("3.LaunchScreen");
    }

    public virtual void setStartButtonIapUnlocked()
    {
        this.onStartBtnScreen = GameObject.Find("5.InsertScreen");
    }

    public virtual void showLaunchScreenMessage()
    {
        GameObject gameObject = GameObject.Find("3.LaunchScreen");
        if (gameObject) gameObject.BroadcastMessage("showUnlockMessage");
    }

    public virtual void debugSkipInsert()
    {
        this.skipInsert = true;
    }

    public virtual void unlockTouchCodeDebug()
    {
        Debug.Log(">> Debug Unlock TC <<\n ");
        this.saveController.TouchCodeTemporarySuccess();
        this.unlockTouchCode();
    }

    /// <summary>
    /// Through bypassToScreen, sliding in unlockScreen opens 3.LaunchScreen instead, and the start
    /// button points there too.
    /// </summary>
    public virtual void unlockTouchCode()
    {
        GameObject gameObject = GameObject.Find("3.LaunchScreen");
        MenuScreen menuScreen = (MenuScreen)unlockScreen.GetComponent(typeof(MenuScreen));
        menuScreen.bypassToScreen = gameObject;
        this.setStartButtonTcUnlocked();
        this.refreshStoreBtn();
    }

    public virtual void debugUnlockIap()
    {
    }

    public virtual void buyContentPack()
    {
        // BuyContentPack is sent by name to the object named IAP_Manager.
        GameObject.Find("IAP_Manager").SendMessage("BuyContentPack");
    }

    /// <summary>
    /// The success path unlocks the content, slides 1.HomeScreen in and slides 10.StoreScreen out.
    /// </summary>
    public virtual void contentPackPurchaseSuccesful()
    {
        Debug.Log("MenuManager :: ContentPackPurchaseSuccesful");
        this.unlockIap();
        GameObject.Find("1.HomeScreen").SendMessage("slideIn");
        GameObject.Find("10.StoreScreen").SendMessage("slideOut");
    }

    public virtual void contentPackPurchaseFailed()
    {
        Debug.Log("MenuManager :: ContentPackPurchaseFailed");
        this.refreshStoreBtn();
    }

    /// <summary>
    /// The store button follows saveController.contentUnlocked: disabled when it is true, enabled
    /// otherwise.
    /// </summary>
    public virtual void refreshStoreBtn()
    {
        MenuButton menuButton = (MenuButton)GameObject.Find("StoreBtn").GetComponent(typeof(MenuButton));
        bool contentUnlocked = this.saveController.contentUnlocked;
        if (contentUnlocked) menuButton.disableFull();
        else menuButton.enableFull();
    }

    /// <summary>
    /// Makes iapUnlockedScene the scene to load, points the start button at 5.InsertScreen, records
    /// the purchase and refreshes the store button; purchases, restores and saved state in
    /// findScreens all go through here.
    /// </summary>
    public virtual void unlockIap()
    {
        Debug.Log("[MM] unlockIap");
        this.setArScene(this.iapUnlockedScene);
        this.setStartButtonIapUnlocked();
        this.saveController.IAPPurchaseSuccess();
        this.refreshStoreBtn();
    }

    /// <summary>
    /// Clears the saved touch state and removes unlockScreen's bypass, so the start button leads to
    /// 2.UnlockScreen again.
    /// </summary>
    public virtual void resetTouchSave()
    {
        this.saveController.ResetTouch();
        GameObject bypassToScreen = GameObject.Find("LaunchScreen");
        MenuScreen menuScreen = (MenuScreen)unlockScreen.GetComponent(typeof(MenuScreen));
        menuScreen.bypassToScreen = null;
        this.onStartBtnScreen = GameObject.Find("2.UnlockScreen");
        this.refreshStoreBtn();
    }

    public virtual void restorePurchases()
    {
    }

    public virtual void restorePurchase(string productId)
    {
        Debug.Log(RuntimeServices.op_Addition("Restored ", productId));
        this.unlockIap();
    }

    /// <summary>
    /// Opening a URL takes two steps: this stores the URL and shows the bumper, then
    /// completeUrlOpen opens it or dismissUrlOpen drops it.
    /// </summary>
    public virtual void startUrlOpen(string url)
    {
        this.urlToOpen = url;
        this.moveToBumperPage();
    }

    public virtual void completeUrlOpen()
    {
        this.slideInLastScreen();
        GameObject.Find("7.BumperScreen").SendMessage("slideOut");
        this.openUrl(this.urlToOpen);
    }

    public virtual void dismissUrlOpen()
    {
        // When no URL is waiting there is nothing to dismiss, and clearing urlToOpen afterwards
        // makes a second dismiss do nothing.
        if (this.urlToOpen == default(string)) return;
        this.slideInLastScreen();
        GameObject.Find("7.BumperScreen").SendMessage("slideOut");
        this.urlToOpen = default(string);
    }

    public virtual void openUrl(string url)
    {
        this.StartCoroutine(this.doOpenURL(url));
    }

    /// <summary>
    /// Waits half a second of scaled time before the platform opens the URL.
    /// </summary>
    private IEnumerator doOpenURL(string url)
    {
        yield return new WaitForSeconds(0.5f);
        Debug.Log(RuntimeServices.op_Addition("openurl - ", url));
        Application.OpenURL(url);
    }

    public virtual void slideOutCurrentScreen()
    {
        this.currentScreen.SendMessage("slideOut");
    }

    /// <summary>
    /// The name is trimmed of spaces, dots and digits at both ends and lowercased, so
    /// "10.StoreScreen" becomes "storescreen" and sends both purchase.browse_store and
    /// screen_arrive.storescreen.
    /// </summary>
    public virtual void setCurrentScreen(object currentScreenToUse)
    {
        this.currentScreen = (GameObject)currentScreenToUse;
        string text = currentScreen.name;
        text = text.Trim(" .0123456789".ToCharArray()).ToLower();
        if (text == "storescreen") MelteViaAnalytics.ReportEvent("purchase.browse_store");
        string eventName = RuntimeServices.op_Addition("screen_arrive.", text);
        MelteViaAnalytics.ReportEvent(eventName);
    }

    /// <summary>
    /// The current screen slides out before the bumper slides in, and the swipe detector is then
    /// reset for the new page.
    /// </summary>
    public virtual void moveToBumperPage()
    {
        this.slideOutCurrentScreen();
        GameObject.Find("7.BumperScreen").SendMessage("slideIn");
        GameObject.Find("SwipeDetector").SendMessage("newSwipeDetect");
    }

    /// <summary>
    /// State 0 becomes 1 with defaultText and sound on; state 1 becomes 0 with toggleText and sound
    /// off; any other state is left as it is.
    /// </summary>
    public virtual void toggleSound(MenuButton btn)
    {
        if (btn.toggleState == 0)
        {
            btn.toggleState = 1;
            btn.setText(btn.defaultText);
            this.saveController.SetSoundOn(true);
            return;
        }
        if (btn.toggleState == 1)
        {
            btn.toggleState = 0;
            btn.setText(btn.toggleText);
            this.saveController.SetSoundOn(false);
        }
    }
}

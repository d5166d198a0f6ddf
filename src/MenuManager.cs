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

    private bool checkForLandscape;

    public GameObject rotateScreen;

    private bool rotateScreenOn;

    private bool arSceneCalled;

    public GameObject unlockScreen;

    public GameObject lastScreen;

    public string sceneToCall;

    private GameObject warningScreen;

    private bool removeScreenOn;

    private bool showTouchCode = true;

    public GameObject onStartBtnScreen;

    private bool skipInsert;

    public string iapUnlockedScene;

    public bool showDebug;

    private SaveController saveController;

    private GameObject currentScreen;

    private string urlToOpen;

    public MenuButton soundBtn;

    [NonSerialized]
    public static string startScreenOverride;

    private bool cardboardTriggered;

    public virtual void Start()
    {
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
        MenuScreen[] array = UnityEngine.Object.FindObjectsOfType(typeof(MenuScreen)) as MenuScreen[];
        MenuScreen[] array2 = array;
        int i;
        for (i = 0; i < ((System.Array)array2).Length; i++)
        {
            bool flag = SaveController.GoToStore;
            if (flag)
            {
                if (((UnityEngine.Component)array2[i]).gameObject.name == "10.StoreScreen") array2[i].activeOnStart = true;
                else array2[i].activeOnStart = false;
            }
            array2[i].buttonStack = new UnityScript.Lang.Array(new object[0]);
            int num = (int)array2[i].tweenDirection;
            IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(((UnityEngine.Component)array2[i]).transform);
            while (enumerator.MoveNext())
            {
                object item = enumerator.Current;
                bool flag2 = !(item is Transform);
                object obj;
                if (flag2) obj = RuntimeServices.Coerce(item, typeof(Transform));
                else obj = item;
                Transform transform = (Transform)obj;
                MenuButton menuButton = (MenuButton)((UnityEngine.Component)transform).GetComponent(typeof(MenuButton));
                UnityRuntimeServices.Update(enumerator, transform);
                flag2 = !!(UnityEngine.Object)menuButton;
                if (flag2)
                {
                    menuButton.tweenDirection = num;
                    array2[i].buttonStack.push(menuButton);
                }
            }
            array2[i].processButtons();
        }
        SaveController.GoToStore = false;
        this.saveController = (SaveController)((UnityEngine.Component)this).GetComponent(typeof(SaveController));
        bool touchcodeScanned = this.saveController.touchcodeScanned;
        bool iapPurchased = this.saveController.iapPurchased;
        bool soundOn = this.saveController.soundOn;
        bool flag3 = touchcodeScanned;
        if (flag3) this.unlockTouchCode();
        bool flag4 = iapPurchased;
        if (flag4) this.unlockIap();
        bool flag5 = !soundOn;
        if (flag5) this.toggleSound(this.soundBtn);
        this.warningScreen = GameObject.Find("12.RemoveScreen");
        bool flag6 = Input.deviceOrientation != DeviceOrientation.Portrait && Input.deviceOrientation != DeviceOrientation.Unknown;
        if (flag6)
        {
            flag6 = (Input.deviceOrientation == DeviceOrientation.LandscapeLeft);
            if (flag6)
            {
                this.showRemoveScreen();
                Screen.orientation = ScreenOrientation.LandscapeLeft;
            }
            else
            {
                flag6 = (Input.deviceOrientation == DeviceOrientation.LandscapeRight);
                if (flag6)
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
        }
        else
        {
            this.hideRemoveScreen();
            Screen.orientation = ScreenOrientation.Portrait;
        }
    }

    public virtual void Update()
    {
        bool flag = true;
        bool flag2 = this.checkForLandscape;
        if (flag2)
        {
            flag2 = (Input.deviceOrientation == DeviceOrientation.LandscapeLeft && !this.rotateScreenOn);
            if (flag2)
            {
                Screen.orientation = ScreenOrientation.LandscapeLeft;
                this.rotateScreen.SendMessage("show");
                this.rotateScreenOn = true;
            }
            else
            {
                flag2 = (Input.deviceOrientation == DeviceOrientation.Portrait && this.rotateScreenOn);
                if (flag2)
                {
                    this.rotateScreen.SendMessage("hide");
                    Screen.orientation = ScreenOrientation.Portrait;
                    this.rotateScreenOn = false;
                }
                else
                {
                    bool flag3 = this.skipInsert;
                    if (flag3)
                    {
                        Screen.orientation = ScreenOrientation.LandscapeLeft;
                        this.rotateScreen.SendMessage("show");
                        this.rotateScreenOn = true;
                        this.skipInsert = false;
                    }
                }
            }
        }
        else
        {
            flag2 = (Input.deviceOrientation == DeviceOrientation.Portrait && this.removeScreenOn == flag);
            if (flag2)
            {
                this.hideRemoveScreen();
                Screen.orientation = ScreenOrientation.Portrait;
            }
        }
        bool flag4 = this.rotateScreenOn && !this.arSceneCalled;
        if (flag4)
        {
            flag4 = (Input.touchCount > 0 || Input.GetMouseButtonDown(0) || this.cardboardTriggered);
            if (flag4) this.StartCoroutine_Auto(this.headsetReadyAndActive());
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

    public virtual IEnumerator headsetReadyAndActive()
    {
        rotateScreen.SendMessage("showSpinners");
        yield return (object)new WaitForSeconds(2f);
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
        GameObject gameObject = default(GameObject);
        gameObject = GameObject.Find("3.LaunchScreen");
        bool flag = !!(UnityEngine.Object)gameObject;
        if (flag) gameObject.BroadcastMessage("showUnlockMessage");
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
        GameObject.Find("IAP_Manager").SendMessage("BuyContentPack");
    }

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

    public virtual void refreshStoreBtn()
    {
        MenuButton menuButton = (MenuButton)GameObject.Find("StoreBtn").GetComponent(typeof(MenuButton));
        bool contentUnlocked = this.saveController.contentUnlocked;
        if (contentUnlocked) menuButton.disableFull();
        else menuButton.enableFull();
    }

    public virtual void unlockIap()
    {
        Debug.Log("[MM] unlockIap");
        this.setArScene(this.iapUnlockedScene);
        this.setStartButtonIapUnlocked();
        this.saveController.IAPPurchaseSuccess();
        this.refreshStoreBtn();
    }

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
        bool flag = this.urlToOpen != default(string);
        if (!flag) return;
        this.slideInLastScreen();
        GameObject.Find("7.BumperScreen").SendMessage("slideOut");
        this.urlToOpen = default(string);
    }

    public virtual void openUrl(string url)
    {
        this.StartCoroutine(this.doOpenURL(url));
    }

    private IEnumerator doOpenURL(string url)
    {
        yield return (object)new WaitForSeconds(0.5f);
        Debug.Log(RuntimeServices.op_Addition("openurl - ", url));
        Application.OpenURL(url);
    }

    public virtual void slideOutCurrentScreen()
    {
        this.currentScreen.SendMessage("slideOut");
    }

    public virtual void setCurrentScreen(object currentScreenToUse)
    {
        MenuManager menuManager = this;
        object obj = currentScreenToUse;
        bool flag = !(obj is GameObject);
        if (flag) obj = RuntimeServices.Coerce(obj, typeof(GameObject));
        menuManager.currentScreen = (GameObject)obj;
        string text = ((UnityEngine.Object)currentScreen).name;
        text = text.Trim(" .0123456789".ToCharArray()).ToLower();
        bool flag2 = text == "storescreen";
        if (flag2) MelteViaAnalytics.ReportEvent("purchase.browse_store");
        string eventName = RuntimeServices.op_Addition("screen_arrive.", text);
        MelteViaAnalytics.ReportEvent(eventName);
    }

    public virtual void moveToBumperPage()
    {
        this.slideOutCurrentScreen();
        GameObject.Find("7.BumperScreen").SendMessage("slideIn");
        GameObject.Find("SwipeDetector").SendMessage("newSwipeDetect");
    }

    public virtual void toggleSound(MenuButton btn)
    {
        bool flag = btn.toggleState == 0;
        if (flag)
        {
            btn.toggleState = 1;
            btn.setText(btn.defaultText);
            this.saveController.SetSoundOn(true);
            return;
        }
        flag = btn.toggleState == 1;
        if (flag)
        {
            btn.toggleState = 0;
            btn.setText(btn.toggleText);
            this.saveController.SetSoundOn(false);
        }
    }
}

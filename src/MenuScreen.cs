/*
 * Represents one menu panel whose MenuButton children slide as a group. MenuManager.findScreens
 * fills buttonStack and then calls processButtons, which gives each button an off-screen endPos;
 * on screens not active at start it also parks and disables the buttons and hides the canvas.
 * slideIn plays the buttons' slide-in coroutines, or passes the call to bypassToScreen instead,
 * and registers this screen with MenuManager as current. slideOut slides the buttons away, records
 * this screen as the last one and hides the canvas after a one-second delay.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public partial class MenuScreen : MonoBehaviour
{
    private int screenWidth;

    private int screenHeight;

    public UnityScript.Lang.Array buttonStack;

    public bool activeOnStart;

    public TweenDirection tweenDirection;

    public GameObject onSlideInObject;

    public string onSlideInMessage;

    public GameObject bypassToScreen;

    public bool disableParentCanvasOnStart = true;

    private MenuManager menuManager;

    public virtual void Start()
    {
        this.findComponents();
    }

    public virtual void Update()
    {
    }

    public virtual void findComponents()
    {
        GameObject gameObject = GameObject.Find("MenuManager");
        // If no object named MenuManager exists, menuManager stays null.
        if (!gameObject) return;
        this.menuManager = (MenuManager)gameObject.GetComponent(typeof(MenuManager));
    }

    public virtual void placeAllButtonsOnEndPos()
    {
    }

    /// <summary>
    /// Offsets use a fixed 1080 by 1920 layout, not the device screen: with DOWN, a button at local
    /// y 200 gets endPos y 200 - 1920 = -1720, and LEFT shifts x by 1080 * 1.5 = 1620.
    /// </summary>
    public virtual void processButtons()
    {
        this.screenWidth = 1080;
        this.screenHeight = 1920;
        int i = 0;
        while (i < buttonStack.length)
        {
            MenuButton menuButton = (MenuButton)buttonStack[i];
            RectTransform rectTransform = (RectTransform)menuButton.GetComponent(typeof(RectTransform));
            Vector3 localPosition = rectTransform.localPosition;
            if (tweenDirection == TweenDirection.UP) localPosition.y = localPosition.y + screenHeight;
            else if (tweenDirection == TweenDirection.DOWN) localPosition.y = localPosition.y - screenHeight;
            else if (tweenDirection == TweenDirection.LEFT) localPosition.x = localPosition.x - screenWidth * 1.5f;
            else if (tweenDirection == TweenDirection.RIGHT) localPosition.x = localPosition.x + screenWidth * 1.5f;
            menuButton.endPos = localPosition;
            if (!this.activeOnStart)
            {
                menuButton.jumpToEndPos();
                menuButton.disableButton();
            }
            else if (!menuButton.isDisabled())
            {
                menuButton.enableButton();
            }
            i++;
        }
        this.setCanvasState(this.activeOnStart);
    }

    public virtual void slideIn()
    {
        // With a bypass set, the target screen's slideIn runs instead, and this screen neither
        // animates nor becomes current.
        if (this.bypassToScreen)
        {
            ((MenuScreen)this.bypassToScreen.GetComponent(typeof(MenuScreen))).slideIn();
            return;
        }
        else
        {
            int i = 0;
            while (i < this.buttonStack.length)
            {
                MenuButton menuButton = (MenuButton)this.buttonStack[i];
                if (menuButton.slideInOnStart) this.StartCoroutine_Auto(menuButton.slideIn());
                i++;
            }
            if (this.onSlideInObject) this.onSlideInObject.SendMessage(this.onSlideInMessage);
        }
        this.menuManager.setCurrentScreen(this.gameObject);
        this.enableVisibility();
    }

    public virtual void slideOut()
    {
        int i = 0;
        while (i < this.buttonStack.length)
        {
            MenuButton menuButton = (MenuButton)this.buttonStack[i];
            menuButton.slideOut();
            // DontRequireReceiver lets buttons without a hideUnlockMessage handler ignore the
            // broadcast without an error.
            menuButton.BroadcastMessage("hideUnlockMessage", string.Empty, SendMessageOptions.DontRequireReceiver);
            i++;
        }
        this.menuManager.setLastScreen(this.gameObject);
        this.disableVisibility();
    }

    public virtual void enableVisibility()
    {
        // Stops a fade still pending from slideOut, so a screen that slides back in quickly is not
        // hidden a second later.
        this.StopCoroutine("fadeOutCanvas");
        this.setCanvasState(true);
        ((CanvasGroup)this.GetComponent(typeof(CanvasGroup))).blocksRaycasts = true;
    }

    public virtual void disableVisibility()
    {
        this.StartCoroutine("fadeOutCanvas");
        ((CanvasGroup)this.GetComponent(typeof(CanvasGroup))).blocksRaycasts = false;
    }

    /// <summary>
    /// Started by name so enableVisibility can stop it; it waits one second of scaled time and then
    /// turns the canvas off.
    /// </summary>
    public virtual IEnumerator fadeOutCanvas()
    {
        yield return new WaitForSeconds(1f);
        this.setCanvasState(false);
    }
}

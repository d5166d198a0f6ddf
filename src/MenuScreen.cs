using Boo.Lang.Runtime;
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
        bool flag = (bool)(UnityEngine.Object)gameObject;
        if (!flag) return;
        this.menuManager = (MenuManager)gameObject.GetComponent(typeof(MenuManager));
    }

    public virtual void placeAllButtonsOnEndPos()
    {
    }

    public virtual void processButtons()
    {
        this.screenWidth = 1080;
        this.screenHeight = 1920;
        int num = 0;
        int num2 = buttonStack.length;
        while (num < num2)
        {
            object obj = buttonStack[num];
            bool flag = !(obj is MenuButton);
            object obj2;
            if (flag) obj2 = RuntimeServices.Coerce(obj, typeof(MenuButton));
            else obj2 = obj;
            MenuButton menuButton = (MenuButton)obj2;
            RectTransform rectTransform = (RectTransform)((UnityEngine.Component)menuButton).GetComponent(typeof(RectTransform));
            Vector3 localPosition = ((Transform)rectTransform).localPosition;
            bool flag2 = tweenDirection == TweenDirection.UP;
            if (flag2) localPosition.y = localPosition.y + screenHeight;
            else
            {
                flag2 = tweenDirection == TweenDirection.DOWN;
                if (flag2) localPosition.y = localPosition.y - screenHeight;
                else
                {
                    flag2 = tweenDirection == TweenDirection.LEFT;
                    if (flag2) localPosition.x = localPosition.x - screenWidth * 1.5f;
                    else
                    {
                        flag2 = tweenDirection == TweenDirection.RIGHT;
                        if (flag2) localPosition.x = localPosition.x + screenWidth * 1.5f;
                    }
                }
            }
            menuButton.endPos = localPosition;
            bool flag3 = !this.activeOnStart;
            if (flag3)
            {
                menuButton.jumpToEndPos();
                menuButton.disableButton();
            }
            else
            {
                bool flag4 = !menuButton.isDisabled();
                if (flag4) menuButton.enableButton();
            }
            num++;
        }
        this.setCanvasState(this.activeOnStart);
    }

    public virtual void slideIn()
    {
        bool flag = (bool)(UnityEngine.Object)this.bypassToScreen;
        if (flag)
        {
            ((MenuScreen)this.bypassToScreen.GetComponent(typeof(MenuScreen))).slideIn();
            return;
        }
        else
        {
            int num = 0;
            while (num < this.buttonStack.length)
            {
                object obj = this.buttonStack[num];
                bool flag2 = !(obj is MenuButton);
                object obj2;
                if (flag2) obj2 = RuntimeServices.Coerce(obj, typeof(MenuButton));
                else obj2 = obj;
                MenuButton menuButton = (MenuButton)obj2;
                flag2 = menuButton.slideInOnStart;
                if (flag2) this.StartCoroutine_Auto(menuButton.slideIn());
                num++;
            }
            bool flag3 = (bool)(UnityEngine.Object)this.onSlideInObject;
            if (flag3) this.onSlideInObject.SendMessage(this.onSlideInMessage);
        }
        this.menuManager.setCurrentScreen(((UnityEngine.Component)this).gameObject);
        this.enableVisibility();
    }

    public virtual void slideOut()
    {
        int num = 0;
        while (num < this.buttonStack.length)
        {
            object obj = this.buttonStack[num];
            bool flag = !(obj is MenuButton);
            object obj2;
            if (flag) obj2 = RuntimeServices.Coerce(obj, typeof(MenuButton));
            else obj2 = obj;
            MenuButton menuButton = (MenuButton)obj2;
            menuButton.slideOut();
            ((UnityEngine.Component)menuButton).BroadcastMessage("hideUnlockMessage", string.Empty, SendMessageOptions.DontRequireReceiver);
            num++;
        }
        this.menuManager.setLastScreen(((UnityEngine.Component)this).gameObject);
        this.disableVisibility();
    }

    public virtual void enableVisibility()
    {
        this.StopCoroutine("fadeOutCanvas");
        this.setCanvasState(true);
        ((CanvasGroup)((UnityEngine.Component)this).GetComponent(typeof(CanvasGroup))).blocksRaycasts = true;
    }

    public virtual void disableVisibility()
    {
        this.StartCoroutine("fadeOutCanvas");
        ((CanvasGroup)((UnityEngine.Component)this).GetComponent(typeof(CanvasGroup))).blocksRaycasts = false;
    }

    public virtual IEnumerator fadeOutCanvas()
    {
        yield return (object)new WaitForSeconds(1f);
        this.setCanvasState(false);
    }
}

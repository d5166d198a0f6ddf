/*
 * Controls one menu button. It slides the button between its home position and endPos with iTween,
 * swaps its label text, tracks a disabled state, and hides it when it is a debug button and
 * MenuManager has showDebug off. Awake records the home position and finds the components the
 * other methods use. tweenDirection picks the axis: 2 or 3 move along x, 0 or 1 along y, and any
 * other value makes the slides do nothing. slideOut and the slideIn coroutine both send tweened
 * values through tweenOnUpdateCallBack.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[Serializable]
public class MenuButton : MonoBehaviour
{
    private RectTransform rect;

    public int tweenDirection;

    /// <summary>
    /// Home position, read from the RectTransform in findComponents; slideIn returns here, and
    /// slideOut tweens from here rather than from the current position.
    /// </summary>
    public float xPos;

    public float yPos;

    public float xEndPos;

    public float yEndPos;

    public bool startHidden;

    public float delay;

    public Vector3 endPos;

    public Text innerText;

    public string toggleText;

    public string defaultText;

    /// <summary>
    /// Either 0 or 1; toggle flips between them and ignores any other value.
    /// </summary>
    public int toggleState = 1;

    private float slideTime = 0.5f;

    private MenuManager menuManager;

    private Button button;

    /// <summary>
    /// Set by disableButton or disable, and cleared only by enableButton.
    /// </summary>
    private bool disabled = false;

    public bool isDebugButton;

    public bool isEditorOnlyButton;

    public bool slideInOnStart = true;

    public bool enableOnSlideIn = true;

    public virtual void Awake()
    {
        findComponents();
        // checkDebug reads menuManager, so findComponents has to run first.
        checkDebug();
    }

    public virtual void setDebug(bool b)
    {
        isDebugButton = b;
        checkDebug();
    }

    public virtual void checkDebug()
    {
        // Only ever hides: calling setDebug(false) later does not make the button visible again.
        if(isDebugButton) {
            if(!menuManager.showDebug) {
                CanvasGroup group = (CanvasGroup)this.gameObject.GetComponent(typeof(CanvasGroup));
                Utils.hideCanvasGroup(group);
                group.interactable = false;
                group.blocksRaycasts = false;
            }
        }
    }

    public virtual void findComponents()
    {
        menuManager = (MenuManager)GameObject.Find("MenuManager").GetComponent(typeof(MenuManager));
        rect = (RectTransform)GetComponent(typeof(RectTransform));
        xPos = rect.localPosition.x;
        yPos = rect.localPosition.y;
        innerText = (Text)GetComponent(typeof(Text));
        // Falls back to the first Text found in children, such as a label inside the button.
        if(innerText == null) innerText = (Text)GetComponentInChildren(typeof(Text));
        button = (Button)GetComponent(typeof(Button));
    }

    public virtual void setText(string textStr)
    {
        // SendMessage passes the key to the Text's GameObject, where a component with a SetKey
        // method sets the label; SendMessage reports an error if no component there has one.
        if(innerText) innerText.SendMessage("SetKey", textStr);
    }

    public virtual void resetText()
    {
        if(innerText) innerText.SendMessage("SetKey", defaultText);
    }

    public virtual void toggle()
    {
        // Starting from toggleState 1, the first call resets the label to defaultText and sets 0;
        // the next call shows toggleText, unless it is empty, and sets 1.
        if(toggleState == 0) {
            if(toggleText != string.Empty) {
                setText(toggleText);
            }
            toggleState = 1;
        }else {
            if(toggleState == 1) {
                toggleState = 0;
                resetText();
            }
        }
    }

    public virtual void tweenOnUpdateCallBack(float newValue)
    {
        if(tweenDirection == 2  || tweenDirection == 3) {
            float v = newValue;
            Vector3 temp_v3 = rect.localPosition;
            temp_v3.x = v;
            rect.localPosition = temp_v3;
        }else {
            if(tweenDirection == 0 || tweenDirection == 1) {
                float v = newValue;
                Vector3 temp_v3 = rect.localPosition;
                temp_v3.y = v;
                rect.localPosition = temp_v3;
            }
        }
    }

    public virtual void slideOut()
    {
        if(button) button.interactable = false;
        RectTransform rect = (RectTransform)GetComponent(typeof(RectTransform));
        if(tweenDirection == 2  || tweenDirection == 3) {
            // Already at endPos on the tween axis, so no tween is started, though the button has
            // still been made non-interactable.
            if(rect.localPosition.x == endPos.x) return;
        } else {
            if(tweenDirection == 0 || tweenDirection == 1) {
                if(rect.localPosition.y == endPos.y) return;
            }
        }
        if(tweenDirection == 2  || tweenDirection == 3) {
            iTween.ValueTo(gameObject, iTween.Hash("from", xPos, "to", endPos.x, "time", slideTime, "onupdatetarget",
                                                   gameObject, "onupdate", "tweenOnUpdateCallBack", "easetype",
                                                   iTween.EaseType.easeOutQuad, "delay", delay
                                                  )); //slide off-screen
        } else {
            if(tweenDirection == 0 || tweenDirection == 1) {
                iTween.ValueTo(gameObject, iTween.Hash("from", yPos, "to", endPos.y, "time", slideTime, "onupdatetarget",
                                                       gameObject, "onupdate", "tweenOnUpdateCallBack", "easetype",
                                                       iTween.EaseType.easeOutQuad, "delay", delay
                                                      )); //slide off-screen
            }
        }
    }

    public virtual IEnumerator slideIn()
    {
        if(button) {
            // Interactivity is restored before the position check, so this happens even when the
            // button is already home.
            if(enableOnSlideIn) button.interactable = true;
        }
        RectTransform rect = (RectTransform)GetComponent(typeof(RectTransform));
        if(tweenDirection == 2  || tweenDirection == 3) {
            if(rect.localPosition.x == xPos) {
                yield break;
            }
        } else {
            if(tweenDirection == 0 || tweenDirection == 1) {
                if(rect.localPosition.y == yPos) {
                    yield break;
                }
            }
        }
        // The slide starts 0.667 seconds plus delay after the call; because slideIn is a
        // coroutine, it does nothing unless run with StartCoroutine.
        yield return new WaitForSeconds(0.667f);
        if(tweenDirection == 2  || tweenDirection == 3) {
            iTween.ValueTo(gameObject, iTween.Hash("from", endPos.x, "to", xPos, "time", slideTime, "onupdatetarget",
                                                   gameObject, "onupdate", "tweenOnUpdateCallBack", "easetype",
                                                   iTween.EaseType.easeOutQuad, "delay", delay
                                                  ));
        }else {
            if(tweenDirection == 0 || tweenDirection == 1) {
                iTween.ValueTo(gameObject, iTween.Hash("from", endPos.y, "to", yPos, "time", slideTime, "onupdatetarget",
                                                       gameObject, "onupdate", "tweenOnUpdateCallBack", "easetype",
                                                       iTween.EaseType.easeOutQuad, "delay", delay
                                                      ));
            }
        }
    }

    public virtual void jumpToEndPos()
    {
        RectTransform rect = (RectTransform)GetComponent(typeof(RectTransform));
        // Sets the full position, so all three axes take endPos, not only the tween axis.
        rect.localPosition = endPos;
    }

    public virtual void enableButton()
    {
        bool True = true;
        // Only undoes an earlier disable: if disabled is false, interactable is left as it is.
        if(button && (disabled == True)) {
            disabled = false;
            button.interactable = true;
        }
    }

    public virtual void disableButton()
    {
        if(button) {
            disabled = true;
            button.interactable = false;
        }
    }

    public virtual bool isDisabled()
    {
        return disabled;
    }

    public virtual void disable()
    {
        // Marks the button disabled without changing interactable, so a later enableButton will
        // switch it on.
        disabled = true;
    }

    public virtual void setEnableOnSlide(bool flag)
    {
        enableOnSlideIn = flag;
    }

    public virtual void disableFull()
    {
        disableButton();
        // Also stops slideIn from making the button interactable again.
        setEnableOnSlide(false);
    }

    public virtual void enableFull()
    {
        enableButton();
        setEnableOnSlide(true);
    }

    public virtual void makeInvisible()
    {
        disableFull();
        this.gameObject.SetActive(false);
    }

    public virtual void ReportStatus()
    {
        Debug.Log("butotn status: disabled:"+disabled);
    }

    public virtual void pinch()
    {
        // Scales relative to the current size, so repeated calls compound: two calls give 0.81.
        // punch resets the scale to 1.
        transform.localScale = transform.localScale*0.9f;
    }

    public virtual void punch()
    {
        transform.localScale = new Vector3(1, 1, 1);
    }

    public virtual void openCardboardSettings()
    {
    }

    /// Void Main 
    public virtual void Main()
    {
    }
}

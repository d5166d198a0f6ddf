/*
 * Shows or hides an overlay through its CanvasGroup and switches between two views: the texts with
 * the two animation groups, or the two eye groups with texts and animations hidden. Start hides
 * everything, so the overlay begins invisible and ignores input.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[Serializable]
public class RotateScreen : MonoBehaviour
{
    public CanvasGroup group;

    public CanvasGroup eyeLeft;

    public CanvasGroup eyeRight;

    public Image blackBg;

    public Image dividerLine;

    public CanvasGroup animLeft;

    public CanvasGroup animRight;

    public Text text1;

    public Text text2;

    public RotateScreen()
    {
    }

    public virtual void Start()
    {
        group = (CanvasGroup)GetComponent(typeof(CanvasGroup));
        hide();
    }

    public virtual void Update()
    {
    }
    
    public virtual bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
    {
        return false;
    }

    /// <summary>
    /// show does not touch the eye groups, so eyes made visible by an earlier showSpinners stay
    /// visible.
    /// </summary>
    public virtual void show()
    {
        group.alpha = 1f;
        group.interactable = true;
        group.blocksRaycasts = true;
        text1.enabled = true;
        text2.enabled = true;
        animLeft.alpha = 1;
        animRight.alpha = 1;
    }

    public virtual void hide()
    {
        group.alpha = 0;
        group.interactable = false;
        group.blocksRaycasts = false;
        // hide leaves both texts enabled, and hideSpinners also turns the eyes invisible, so the
        // next show starts in the text view.
        text1.enabled = true;
        text2.enabled = true;
        hideSpinners();
    }

    public virtual void showSpinners()
    {
        eyeLeft.alpha = 1;
        eyeRight.alpha = 1;
        text1.enabled = false;
        text2.enabled = false;
        animLeft.alpha = 0;
        animRight.alpha = 0;
    }

    public virtual void hideSpinners()
    {
        eyeLeft.alpha = 0;
        eyeRight.alpha = 0;
        text1.enabled = true;
        text2.enabled = true;
        animLeft.alpha = 1;
        animRight.alpha = 1;
    }

    /// Void Main 
    public virtual void Main()
    {
    }
}

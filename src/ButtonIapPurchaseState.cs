/*
 * Each frame, makes the attached Button non-interactable once the saved purchase flag is set; it
 * never turns the button back on.
 */
using BelmeZa;
using UnityEngine;
using UnityEngine.UI;

public class ButtonIapPurchaseState : UnityBehaviour
{
    private LazyComponent<Button> button;

    private void Update()
    {
        SetState();
    }

    private void SetState()
    {
        if (SaveController.instance.iapPurchased && button.Component(this) != null)
        {
            button.Component(this).interactable = false;
        }
    }
}

/*
 * Plays the confirm sound through SoundsPool on each click of the sibling Button, registering the
 * listener once in Awake.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[RequireComponent (typeof (Button))]
public class MenuButtonClick : MonoBehaviour {
    UnityAction OnButtonClicked;

    void Awake () {
        OnButtonClicked += PlaySound;
        GetComponent<Button>().onClick.AddListener(OnButtonClicked);
    }

    void PlaySound () {
        SoundsPool.instance.PlayConfirm();
    }
}

/*
 * Button that flips the alternative touch code logic setting held by SaveController. It shows the
 * state as ON or OFF after the label's original text.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Events;

[RequireComponent(typeof(Button))]
public class TouchCodeLogicToggler : MonoBehaviour {
    
    private Text label;
    private string copy;

    private bool _on;
    
    UnityAction OnButtonClicked;

    private void Awake()
    {
        label = GetComponentInChildren<Text>();
        OnButtonClicked += Toggle;
        GetComponent<Button>().onClick.AddListener(OnButtonClicked);
    }

    private void Start()
    {
        
        // Captured before SetOn rewrites the label, so each update appends to the original text,
        // e.g. "Mode" becomes "Mode ON".
        copy = label.text;
        SetOn(SaveController.instance.useAlternativeTCLogic);
    }

    private void Toggle()
    {
        SetOn(SaveController.instance.ToggleTouchCodeMode());
    }

    private void SetOn(bool b)
    {
        _on = b;
        label.text = string.Format("{0} {1}", copy, _on ? "ON" : "OFF");
    }
}

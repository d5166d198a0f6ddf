/*
 * Would fire the sibling Button's click when the hotkey is pressed, but Awake removes this
 * component immediately, so Update never runs.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

//REMOVED ALL FROM BUILD
[RequireComponent (typeof (Button))]
public class DebugOnlyButtonEditorHotkey : MonoBehaviour {
	
	//that key activates this button
	[SerializeField]
	public KeyCode hotkey;
	
	private Button myButton;

	private void Awake () {
		DestroyImmediate( this );
	}
	
	private void Update () {
		if (!myButton.interactable) return;
		
		if( Input.GetKeyDown( hotkey ) ) {
			Debug.Log("Hotkey triggered");
			myButton.onClick.Invoke();
		}
	}
}

using UnityEngine;

//reads the magnet trigger "button" signal and sends a message to a object in the map
public class CardboardTriggerHandler : MonoBehaviour {
	void Update () {
		// Checked every frame; SendMessage requires a receiver for handleCardboardTrigger on this
		// object.
		if (Cardboard.SDK.Triggered) {
			HandleOnTrigger();
		}
	}
	
	private void HandleOnTrigger() {
		SendMessage("handleCardboardTrigger");
	}
}

using UnityEngine;
using UnityEngine.UI;

public class SoundBtnInit : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Removes itself on the first frame.
		Destroy(this);
	}
}

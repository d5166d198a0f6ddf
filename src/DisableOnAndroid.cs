using UnityEngine;

public class DisableOnAndroid : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// put this on anything you want to hide on Android platform builds.
#if UNITY_ANDROID
		this.gameObject.SetActive(false);
#endif
	}
}

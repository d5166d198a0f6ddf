using UnityEngine;

public class TestRotation : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
	}
	
	// Update is called once per frame
	void Update ()
    {
	
        // Holding the device upright restores portrait and returns to the Menu scene.
        if(Input.deviceOrientation == DeviceOrientation.Portrait)
        {
            Screen.orientation = ScreenOrientation.Portrait;
            Application.LoadLevel("Menu");
        }
        
	
	}
}

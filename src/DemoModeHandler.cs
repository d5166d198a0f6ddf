using UnityEngine;

public class DemoModeHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
        DemoManager.IsInDemo = false;
        DemoManager.IsInPreview = false;
        // Tells the scene's "DataHolder", if it has one.
        setDemoMode(false);
	}

	public void setDemoMode(bool isDemo) {
        GameObject.Find("DataHolder")?.SendMessage("setDemoMode", isDemo);   
	}

    public void setDemoLocationTag()
    {
        GameObject.Find("DataHolder")?.SendMessage("setLocationTag", "athens");
    }

}

using UnityEngine;

[System.Serializable]
public class TouchCodeCode {
    [SerializeField]
    private string description;

    [SerializeField]
    public bool doesThisUnlockContent;

    [SerializeField]
    private string android;

    [SerializeField]
    private string ios;
    
    public string Code
    {
        get
        {
            #if UNITY_ANDROID
            return android;
            #elif UNITY_IOS
            return ios;
            #else
            return android;
            #endif
        }
    }
}

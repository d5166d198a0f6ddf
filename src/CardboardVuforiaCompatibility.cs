/*
 * Holds a scene-wide flag for whether Vuforia is in use. A static accessor reads the flag from
 * whichever instance ran Awake last.
 */
using UnityEngine;

public class CardboardVuforiaCompatibility : MonoBehaviour {

    [SerializeField]
    private bool IsVuforiaEnabled;

    protected static CardboardVuforiaCompatibility _instance = null;
    public static CardboardVuforiaCompatibility Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }

    public void SetEnabled(bool e)
    {
        this.IsVuforiaEnabled = e;
    }

    public static bool IsEnabled
    {
        get {
            // Reports false until some instance has run Awake.
            if (_instance == null)
            {
                return false;
            }

            return _instance.IsVuforiaEnabled;
        }
    }
}

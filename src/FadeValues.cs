/*
 * Config asset of fade durations, loaded from Resources at Configs/FadeValues on first access to
 * Instance and then cached.
 */
using UnityEngine;

public class FadeValues : ScriptableObject {

    public float CrosshairFadeTime = 0.5f;

    public float FadeToBlackTime = 0.5f;

    public float FullFloorPlateFadeTime = 0.5f;

    public float InformationPanelFadeTime = 0.5f;

    public float ArrowFadeTime = 0.5f;

    private static FadeValues instance;
    public static FadeValues Instance
    {
        get {
            if (instance == null)
            {
                // A missing or wrongly typed asset gives null, and each later access tries again.
                instance = Resources.Load("Configs/FadeValues") as FadeValues;
            }
            return instance;
        }
    }
}

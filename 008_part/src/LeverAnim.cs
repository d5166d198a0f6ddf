/*
 * Loops a UI element through a lever-like motion. startLeverAnim starts three one-second ping-pong
 * iTween value tweens: one for local x, one for local y and one for z rotation. iTween passes each
 * tweened float to the matching callback, which writes that single component back to the
 * RectTransform cached in Awake. stopLeverAnim halts all three.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class LeverAnim : MonoBehaviour
{
    private RectTransform rect;

    public LeverAnim()
    {
    }

    public virtual void Awake()
    {
        findComponents();
    }

    public virtual void findComponents()
    {
        // Cached here because every tween callback writes through rect, so the callbacks rely on
        // Awake having run first.
        rect = (RectTransform)GetComponent(typeof(RectTransform));
    }

    public virtual void Start()
    {
    }

    public virtual void startLeverAnim()
    {
        // pingPong makes each value run from its start to its end and back again without stopping
        // until stopLeverAnim is called; for example, x goes from 313 to 304 and back to 313 every
        // two seconds.
        iTween.ValueTo(gameObject, iTween.Hash("from", 313, "to", 304, "time", 1, "onupdatetarget", gameObject,
                                               "onupdate", "tweenOnUpdateCallBackX", "loopType", "pingPong",
                                               "easetype", iTween.EaseType.easeOutQuad, "delay", 0
                                              ));
        iTween.ValueTo(gameObject, iTween.Hash("from", 30, "to", -25, "time", 1, "onupdatetarget", gameObject, "onupdate",
                                               "tweenOnUpdateCallBackY", "loopType", "pingPong", "easetype",
                                               iTween.EaseType.easeOutQuad, "delay", 0
                                              ));
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", -35, "time", 1, "onupdatetarget", gameObject, "onupdate",
                                               "tweenOnUpdateCallBackRot", "loopType", "pingPong", "easetype",
                                               iTween.EaseType.easeOutQuad, "delay", 0
                                              ));
    }

    public virtual void stopLeverAnim()
    {
        // Stops every iTween running on this GameObject, so all three tweens end together.
        iTween.Stop(gameObject);
    }

    public virtual void tweenOnUpdateCallBackX(float newValue)
    {
        float v = newValue;
            Vector3 temp_v3 = rect.localPosition;
            temp_v3.x = v;
            rect.localPosition = temp_v3;
    }

    public virtual void tweenOnUpdateCallBackY(float newValue)
    {
        float v = newValue;
            Vector3 temp_v3 = rect.localPosition;
            temp_v3.y = v;
            rect.localPosition = temp_v3;
    }

    public virtual void tweenOnUpdateCallBackRot(float newValue)
    {
        float v = newValue;
            Vector3 temp_v3 = rect.localEulerAngles;
            temp_v3.z = v;
            rect.localEulerAngles = temp_v3;
    }

    /// Void Main 
    public virtual void Main()
    {
    }
}

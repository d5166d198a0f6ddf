/*
 * Thin wrapper over the activity's touchcode Java object, fetched when the class is first used;
 * Init and DeInit call through only when running on Android.
 */
using UnityEngine;

public static class TouchcodeAndroid
{
    static AndroidJavaObject touchObj = TouchActivity.activityObj.Get<AndroidJavaObject>("touchcode");

    public static void Init(string data, string key)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            touchObj.Call("Init", new object[] { data, key });
        }
    }

    public static void DeInit()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            touchObj.Call("DeInit", new object[] { });
        }
    }
}

/*
 * Static Android Java handles created on first use: a Java class, Unity's player class and its
 * current activity object.
 */
using UnityEngine;

public static class TouchActivity
{
    public static AndroidJavaClass activityClass = new AndroidJavaClass ("com.octopusgames.touchcode.MainActivity");
	public static AndroidJavaClass unityActivityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
	public static AndroidJavaObject activityObj = unityActivityClass.GetStatic<AndroidJavaObject> ("currentActivity");
}

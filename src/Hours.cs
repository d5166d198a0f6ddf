/*
 * Serializable hour count. DeltaTime advances half an hour per second of Time.deltaTime, so one
 * hour takes two real seconds.
 */
using System;
using UnityEngine;

[Serializable]
public struct Hours
{
    [SerializeField]
    private float hours;

    public Hours(float hours)
    {
        this.hours = hours;
    }

    public static float DeltaTime()
    {
        return Time.deltaTime/2f;
    }

    public float GetAsUnityTime()
    {
        return hours;
    }
}

using System;
using UnityEngine;

[Serializable]
public struct Days
{
    [SerializeField]
    private float days;

    public Days(float days)
    {
        this.days = days;
    }

    /// <summary>
    /// Game days elapsed this frame: one day is 24 game hours.
    /// </summary>
    public static float DeltaTime()
    {
        return Hours.DeltaTime()/24f;
    }

    /// <summary>
    /// Converts to the same unit as Hours.GetAsUnityTime, multiplying by 24.
    /// </summary>
    public float GetAsUnityTime()
    {
        return days*24f;
    }

    public float GetDays()
    {
        return days;
    }
}

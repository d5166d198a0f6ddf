/*
 * Moves a Vector3 between two points over totalTime seconds. Update adds Time.deltaTime to t and
 * clamps it, NormalizedT gives t/totalTime within 0..1, and Lerp passes each axis through
 * LerpFunction.
 */
using System;
using UnityEngine;

public struct LerpVector
{
    private Vector3 from;
    private Vector3 to;

    private float t;
    private float totalTime;

    /// <summary>
    /// The constructor sets this to Mathf.Lerp. A replacement receives (from, to, normalized t) for
    /// one axis and can reshape the curve, for example as an ease.
    /// </summary>
    Func<float, float, float, float> lerpFunction;

    public LerpVector(Vector3 from, Vector3 to, float totalTime)
    {
        this.from = from;
        this.to = to;
        this.t = 0;
        this.totalTime = totalTime;
        this.lerpFunction = Mathf.Lerp;
    }

    public Func<float, float, float, float> LerpFunction
    {
        get { return this.lerpFunction; }
        set { this.lerpFunction = value; }
    }

    public void Update()
    {
        this.t += Time.deltaTime;

        this.t = Mathf.Clamp(this.t, 0, this.totalTime);
    }

    public float NormalizedT
    {
        get
        {
            // When totalTime is zero, the normalized time stays 0, so IsDone stays false and the
            // default function returns from.
            if (this.totalTime == 0)
            {
                return 0f;
            }

            float normalizedT = t/this.totalTime;
            normalizedT = Mathf.Clamp01(normalizedT);

            return normalizedT;
        }
    }

    public bool IsDone
    {
        get
        {
            return NormalizedT >= 1f;
        }
    }

    public Vector3 Lerp
    {
        get
        {
            float x = LerpFunction(this.from.x, this.to.x, NormalizedT);
            float y = LerpFunction(this.from.y, this.to.y, NormalizedT);
            float z = LerpFunction(this.from.z, this.to.z, NormalizedT);

            return new Vector3(x, y, z);
        }
    }
}

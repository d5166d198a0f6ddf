/*
 * Time-driven color blend. Update adds Time.deltaTime to t and clamps it to totalTime, and Lerp
 * returns the color at t/totalTime between from and to. LerpColorFromOld starts a new blend from
 * the color currently shown and scales the duration by the largest per-channel change.
 */
using UnityEngine;

public struct LerpColor
{
    private Color from;
    private Color to;

    private float t;
    private float totalTime;

    public LerpColor(Color from, Color to, float totalTime)
    {
        this.from = from;
        this.to = to;
        this.t = 0;
        this.totalTime = totalTime;
    }

    public static LerpColor LerpColorFromOld(LerpColor old, Color to, float totalTime)
    {
        float diffR = Mathf.Abs(old.Lerp.r - to.r);
        float diffG = Mathf.Abs(old.Lerp.g - to.g);
        float diffB = Mathf.Abs(old.Lerp.b - to.b);
        float diffA = Mathf.Abs(old.Lerp.a - to.a);

        float maxDiff = Mathf.Max(diffR, diffG);
        maxDiff = Mathf.Max(maxDiff, diffB);
        maxDiff = Mathf.Max(maxDiff, diffA);

        // Example: current (1,0,0,1), target (0.5,0,0,1) and totalTime 2 give a largest difference
        // of 0.5, so the blend lasts 1 second. Small changes therefore finish sooner than large
        // ones.
        LerpColor lc = new LerpColor(old.Lerp, to, totalTime*maxDiff);

        return lc;
    }

    public void Update()
    {
        t += Time.deltaTime;

        t = Mathf.Clamp(t, 0, totalTime);
    }

    /// <summary>
    /// t equals a nonzero totalTime, so the blend reads as finished, with both ends set to the
    /// given color.
    /// </summary>
    public void InstantlySetColor(Color color)
    {
        from = color;
        to = color;
        totalTime = 1;
        t = 1;
    }

    public bool TargetColorIsEqualTo(Color color)
    {
        return to == color;
    }

    public float NormalizedT
    {
        get
        {
            if (this.totalTime == 0)
            {
                return 0f;
            }

            float normalizedT = t/totalTime;
            normalizedT = Mathf.Clamp01(normalizedT);

            return normalizedT;
        }
    }

    public Color Lerp
    {
        get
        {
            // With a zero duration the target is returned at once, which also avoids the division
            // in NormalizedT.
            if (totalTime == 0)
            {
                return to;
            }

            return Color.Lerp(this.from, this.to, this.NormalizedT);
        }
    }
}

// Stand-in for the iTween tweening library: ValueTo interpolates a number over frames (Engine.Step)
// and reports it by SendMessage ("onupdate"), then "oncomplete"; Stop ends a GameObject's tweens.
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

/// <summary>
/// ValueTo adds one iTween component per call, and that component drives itself from Update: it
/// waits out the delay, advances its elapsed time and sends the eased value to "onupdate" each
/// frame. At the end it restarts, reverses or completes and removes itself. Stop marks the
/// components on a GameObject and destroys them at once.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeOutQuad
    }

    public enum LoopType
    {
        none,
        loop,
        pingPong
    }

    private float m_From;
    private float m_To;
    private float m_Duration;
    private float m_Delay;
    private float m_Elapsed;
    private bool m_Reversed;
    private bool m_Stopped;
    private EaseType m_Ease = EaseType.linear;
    private LoopType m_Loop = LoopType.none;
    private string m_OnUpdate;
    private GameObject m_OnUpdateTarget;
    private string m_OnComplete;
    private GameObject m_OnCompleteTarget;
    private object m_OnCompleteParams;

    /// <summary>A table of alternating keys and values; keys are matched ignoring case.</summary>
    public static Hashtable Hash(params object[] aArgs)
    {
        if (aArgs.Length % 2 != 0)
        {
            Debug.LogError("iTween.Hash needs an even number of arguments.");
            return null;
        }
        Hashtable lTable = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i < aArgs.Length; i += 2)
        {
            lTable[(string)aArgs[i]] = aArgs[i + 1];
        }
        return lTable;
    }

    /// <summary>
    /// Tweens a number from "from" to "to" over "time" seconds after "delay" seconds, eased by
    /// "easetype", looped by "looptype"; each frame sends "onupdate" with the value to
    /// "onupdatetarget" (default aTarget), and at the end sends "oncomplete" ("oncompleteparams")
    /// to "oncompletetarget" (default aTarget).
    /// </summary>
    public static void ValueTo(GameObject aTarget, Hashtable aArgs)
    {
        Hashtable lArgs = new Hashtable(aArgs, StringComparer.OrdinalIgnoreCase);
        iTween lTween = aTarget.AddComponent<iTween>();
        lTween.m_From = ToFloat(lArgs["from"]);
        lTween.m_To = ToFloat(lArgs["to"]);
        lTween.m_Duration = lArgs.ContainsKey("time") ? ToFloat(lArgs["time"]) : 1f;
        lTween.m_Delay = lArgs.ContainsKey("delay") ? ToFloat(lArgs["delay"]) : 0f;
        // When "easetype" is missing or names none of this enum's two values, this stub eases
        // linearly, unlike iTween, whose default ease type is easeOutExpo and which has many more
        // ease types.
        lTween.m_Ease = ToEnum(lArgs["easetype"], EaseType.linear);
        lTween.m_Loop = ToEnum(lArgs["looptype"], LoopType.none);
        lTween.m_OnUpdate = lArgs["onupdate"] as string;
        lTween.m_OnUpdateTarget = lArgs["onupdatetarget"] as GameObject ?? aTarget;
        lTween.m_OnComplete = lArgs["oncomplete"] as string;
        lTween.m_OnCompleteTarget = lArgs["oncompletetarget"] as GameObject ?? aTarget;
        lTween.m_OnCompleteParams = lArgs["oncompleteparams"];
    }

    /// <summary>Stops every tween on aTarget where it is, without "oncomplete".</summary>
    public static void Stop(GameObject aTarget)
    {
        foreach (iTween lTween in aTarget.GetComponents<iTween>())
        {
            lTween.m_Stopped = true;
            Destroy(lTween);
        }
    }

    private void Update()
    {
        if (m_Stopped)
        {
            return;
        }
        float lDelta = Time.deltaTime;
        if (m_Delay > 0f)
        {
            m_Delay -= lDelta;
            if (m_Delay > 0f)
            {
                return;
            }
            lDelta = -m_Delay;
        }
        m_Elapsed += lDelta;
        float lProgress = m_Duration > 0f ? Mathf.Clamp01(m_Elapsed / m_Duration) : 1f;
        float lEased = Ease(m_Reversed ? 1f - lProgress : lProgress);
        Send(m_OnUpdateTarget, m_OnUpdate, m_From + (m_To - m_From) * lEased);
        if (lProgress < 1f)
        {
            return;
        }
        switch (m_Loop)
        {
            case LoopType.loop:
                m_Elapsed = 0f;
                break;
            case LoopType.pingPong:
                m_Elapsed = 0f;
                m_Reversed = !m_Reversed;
                break;
            default:
                m_Stopped = true;
                Send(m_OnCompleteTarget, m_OnComplete, m_OnCompleteParams);
                Destroy(this);
                break;
        }
    }

    private float Ease(float aT)
    {
        switch (m_Ease)
        {
            case EaseType.easeOutQuad:
                return 1f - (1f - aT) * (1f - aT);
            default:
                return aT;
        }
    }

    private static void Send(GameObject aTarget, string aMethod, object aValue)
    {
        if (!string.IsNullOrEmpty(aMethod) && aTarget != null)
        {
            aTarget.SendMessage(aMethod, aValue, SendMessageOptions.DontRequireReceiver);
        }
    }

    private static float ToFloat(object aValue)
    {
        return aValue == null ? 0f : Convert.ToSingle(aValue, CultureInfo.InvariantCulture);
    }

    private static T ToEnum<T>(object aValue, T aDefault) where T : struct
    {
        if (aValue is T lValue)
        {
            return lValue;
        }
        if (aValue is string lName && Enum.TryParse(lName, true, out T lParsed))
        {
            return lParsed;
        }
        return aDefault;
    }
}

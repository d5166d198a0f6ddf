// Stand-in for the Google Cardboard SDK's Cardboard: the head tracker and the viewer's trigger, fed by
// the start program or a test (SetHeadRotation, PressTrigger) instead of the phone's sensors and
// magnet; nothing is drawn in stereo, VRModeEnabled is only kept.
using System.Collections.Generic;
using UnityEngine;

public class Cardboard
{
    private static Cardboard s_SDK;
    private readonly List<CardboardHead> m_Heads = new List<CardboardHead>();
    private readonly Pose3D m_HeadPose = new Pose3D();
    private bool m_Pressed;
    private bool m_Triggered;

    static Cardboard()
    {
        Engine.Resetting += () => s_SDK = null;
    }

    /// <summary>The one SDK; it joins the frame loop when first asked for.</summary>
    public static Cardboard SDK
    {
        get
        {
            if (s_SDK == null)
            {
                s_SDK = new Cardboard();
                Engine.FrameStart += s_SDK.BeginFrame;
            }
            return s_SDK;
        }
    }

    /// <summary>True for the one frame after a trigger press.</summary>
    public bool Triggered
    {
        get { return m_Triggered; }
    }

    public bool VRModeEnabled { get; set; } = true;

    /// <summary>The tracked head pose (the last fed rotation).</summary>
    public Pose3D HeadPose
    {
        get { return m_HeadPose; }
    }

    /// <summary>Feed: a trigger press, seen as Triggered during the next frame.</summary>
    public void PressTrigger()
    {
        m_Pressed = true;
    }

    /// <summary>Feed: the head's rotation, given to every CardboardHead at the start of each frame.</summary>
    public void SetHeadRotation(Quaternion aRotation)
    {
        m_HeadPose.Orientation = aRotation;
    }

    /// <summary>Feed: the head turned aYaw degrees right and aPitch degrees up.</summary>
    public void SetHeadRotation(float aYaw, float aPitch)
    {
        SetHeadRotation(Quaternion.Euler(-aPitch, aYaw, 0f));
    }

    internal void AddHead(CardboardHead aHead)
    {
        m_Heads.Add(aHead);
    }

    internal void RemoveHead(CardboardHead aHead)
    {
        m_Heads.Remove(aHead);
    }

    private void BeginFrame()
    {
        m_Triggered = m_Pressed;
        m_Pressed = false;
        foreach (CardboardHead lHead in m_Heads.ToArray())
        {
            lHead.transform.localRotation = m_HeadPose.Orientation;
        }
    }
}

/// <summary>A tracked pose.</summary>
public class Pose3D
{
    public Quaternion Orientation { get; internal set; } = Quaternion.identity;
}

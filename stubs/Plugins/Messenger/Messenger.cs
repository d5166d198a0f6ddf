// Stand-in for the Messenger event system: listeners kept per event name, called on Broadcast.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Messenger
{
    private static readonly Dictionary<string, List<Action>> s_Listeners = new Dictionary<string, List<Action>>();

    static Messenger()
    {
        Engine.Resetting += () => s_Listeners.Clear();
    }

    public static void AddListener(string aEventType, Action aHandler)
    {
        if (!s_Listeners.TryGetValue(aEventType, out List<Action> lList))
        {
            lList = new List<Action>();
            s_Listeners[aEventType] = lList;
        }
        lList.Add(aHandler);
    }

    public static void RemoveListener(string aEventType, Action aHandler)
    {
        if (s_Listeners.TryGetValue(aEventType, out List<Action> lList))
        {
            lList.Remove(aHandler);
            if (lList.Count == 0)
            {
                s_Listeners.Remove(aEventType);
            }
        }
    }

    /// <summary>Calls every listener of aEventType, in the order they were added.</summary>
    public static void Broadcast(string aEventType)
    {
        if (s_Listeners.TryGetValue(aEventType, out List<Action> lList))
        {
            foreach (Action lHandler in lList.ToArray())
            {
                lHandler();
            }
        }
    }

    /// <summary>How many listeners aEventType has (for tests).</summary>
    public static int ListenerCount(string aEventType)
    {
        return s_Listeners.TryGetValue(aEventType, out List<Action> lList) ? lList.Count : 0;
    }
}

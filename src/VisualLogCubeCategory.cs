/*
 * Stores logged cube data as dictionary keys, each mapped to the scene object showing it, or to
 * null while hidden. Show creates objects only for null entries, Hide destroys them and sets the
 * entries back to null, and Flush hides and then forgets every cube. AddCube creates the object
 * immediately only when the logger is currently shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CubeLog
{
    public string name;
    public Vector3 center;
    public Vector3 size;
    public Color color;
    public bool showLabel;
}

public class VisualLogCubeCategory : VisualLogCategory
{
    /// <summary>
    /// CubeLog has no equality override, so each AddCube adds a distinct key even when the data is
    /// identical.
    /// </summary>
    private Dictionary<CubeLog, VisualLogCube> cubeLogs = new Dictionary<CubeLog, VisualLogCube>();

    public void AddCube(VisualLogger logger, string name, Vector3 center, Vector3 size, Color color, bool showLabel)
    {
        CubeLog log = new CubeLog();
        log.name = name;
        log.center = center;
        log.size = size;
        log.color = color;
        log.showLabel = showLabel;

        cubeLogs.Add(log, null);        
        Refresh(logger);
    }

    void Refresh(VisualLogger logger)
    {
        if (logger.IsShown)
        {
            Show();
        }
    }

    public override void Show()
    {
        // Keys are copied to a list first, because assigning an entry while iterating the
        // dictionary itself would invalidate its enumerator.
        foreach (CubeLog log in cubeLogs.Keys.ToList())
        {
            if (cubeLogs[log] == null)
            {
                GameObject go = new GameObject("Cubelog");
                VisualLogCube logcube = go.AddComponent<VisualLogCube>();
                logcube.SetupLogCube(log);
                cubeLogs[log] = logcube;
            }
        }
    }

    public override void Hide()
    {
        foreach (CubeLog log in cubeLogs.Keys.ToList())
        {
            if (cubeLogs[log] != null)
            {
                MonoBehaviour.DestroyImmediate(cubeLogs[log].gameObject);
                cubeLogs[log] = null;
            }
        }
    }

    public override void Flush()
    {
        Hide();
        cubeLogs.Clear();
    }

    public override void ForeachVisualLogObject(Action<VisualLogObject> action)
    {
        foreach (var logObjectPair in cubeLogs)
        {
            if (logObjectPair.Value)
            {
                action(logObjectPair.Value);
            }
        }
    }
}

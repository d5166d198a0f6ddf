/*
 * Extension helpers for Unity components. One builds a slash-separated path of transform names
 * from the root down. The others copy writable properties and declared fields onto a component of
 * the same runtime type.
 */
using System;
using UnityEngine;
using System.Reflection;

public static partial class GameObjectExtensions {
    public static string HierarchyPath(this Component go) {
		var t = go.transform;
        string path = String.Empty;
        do {
            // Each parent name is prepended, so "Hand" under "Arm" under root "Body" yields
            // "/Body/Arm/Hand", always with a leading slash.
            path = "/"+t.name + path;
            t = t.parent;
        }
        while (t != null);
        return path;
    }


    public static T AddComponent<T>(this GameObject go, T toAdd) where T : Component
    {
        return go.AddComponent<T>().GetCopyOf(toAdd) as T;
    }


    public static T GetCopyOf<T>(this Component comp, T other) where T : Component
    {
        Type type = comp.GetType();
        if (type != other.GetType()) return null; // type mis-match
        // DeclaredOnly limits copying to members declared on the exact runtime type, so inherited
        // ones are left untouched.
        var bindingFlags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Default | BindingFlags.DeclaredOnly;

        PropertyInfo[] pinfos = type.GetProperties(bindingFlags);
        foreach (var pinfo in pinfos)
        {
            if (pinfo.CanWrite)
            {
                try
                {
                    pinfo.SetValue(comp, pinfo.GetValue(other, null), null);
                }
                catch { } // In case of NotImplementedException being thrown. For some reason specifying that exception didn't seem to catch it, so I didn't catch anything specific.
            }
        }
        FieldInfo[] finfos = type.GetFields(bindingFlags);

        foreach (var finfo in finfos)
        {
            finfo.SetValue(comp, finfo.GetValue(other));
        }
        return comp as T;
    }

}

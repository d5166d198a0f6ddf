/*
 * Keeps a static registry of the live instances of each subclass T: Awake adds an instance and
 * OnDestroy removes it. Each closed generic type gets its own shared list.
 */
using BelmeZa;
using System;
using System.Collections.Generic;

public class StaticInstances<T> : UnityBehaviour
    where T : StaticInstances<T>
{
    private static List<T> list = new List<T>();

    public static List<T> List
    {
        get { return list; }
    }

    public static void ForEachInstance(Action<T> action)
    {
        for (int i = 0; i < list.Count; i++)
        {
            action(list[i]);
        }
    }
    
    protected void Awake()
    {
        list.Add(this as T);
    }
    
    protected override void OnDestroy()
    {
        base.OnDestroy();
        list.Remove(this as T);
    }
}

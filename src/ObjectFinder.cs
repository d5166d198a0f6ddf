/*
 * Collects objects of type T by scanning either the active Components in the scene or everything
 * Resources.FindObjectsOfTypeAll reports. Each object is cast with as, and non-matches are
 * dropped. A HashSet removes duplicates, so the enumeration order is the set's order, not the scan
 * order. The list and action helpers both use the scene scan.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

/// <summary>
/// Only true type objects can be searched for (no interfaces)
/// </summary>
public struct ObjectFinder<T> where T:class 
{
    public List<T> FindListFromGameObject()
    {
        IEnumerator<T> objects = FindFromGameObjects();

        List<T> list = new List<T>();

        while (objects.MoveNext())
        {
            list.Add(objects.Current);
        }

        return list;
    }

    public IEnumerator<T> FindFromGameObjects()
    {
        UnityEngine.Object[] objects = GameObject.FindObjectsOfType(typeof (Component));

        HashSet<T> set = new HashSet<T>();
        for	(int i = 0; i < objects.Length; i++)
        {
            T o = objects[i] as T;

            if (o != null)
            {
                set.Add(o);
            }
        }

        return set.GetEnumerator();
    }

    public IEnumerator<T> FindFromResources()
    {
        // Unlike the scene scan, this one also returns inactive objects and loaded assets.
        UnityEngine.Object[] objects = Resources.FindObjectsOfTypeAll(typeof (T));
		
        HashSet<T> set = new HashSet<T>();
        for (int i = 0; i < objects.Length; i++)
        {
            T o = objects[i] as T;

            if (o != null)
            {
				set.Add(o);
            }
        }

        return set.GetEnumerator();
    }

    public void DoOnComponents(Action<T> action)
    {
        // The action runs once for each distinct matching object.
        IEnumerator<T> objects = FindFromGameObjects();

        while (objects.MoveNext())
        {
            T i = objects.Current;
            action(i);
        }
    }
}

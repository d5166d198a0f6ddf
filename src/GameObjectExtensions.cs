/*
 * Helpers for destroying the GameObjects of components and for cloning GameObjects or lists of
 * them. The cloning overloads all go through Object.Instantiate. The generic ones return
 * GetComponent<T> on the clone, and the WithTransform ones then copy the source's parent, world
 * position, world rotation and local scale. A null array makes Destroy do nothing, and a null list
 * or a null GameObject source returns null.
 */
using System;
using System.Collections.Generic;
using BelmeZa;
using UnityEngine;
using Object = UnityEngine.Object;

public static partial class GameObjectExtensions
{
    #region Components
    /// <summary>
    /// Destroys the whole GameObject of each non-null component, not just the component.
    /// Object.Destroy defers the actual removal until the end of the current frame.
    /// </summary>
    public static void Destroy<T>(this T[] list) where T:Component
    {
        if (list == null)
        {
            return;
        }

        for (int i = 0; i < list.Length; i++)
        {
            if (list[i] != null) 
            {
                Object.Destroy(list[i].gameObject);
            }
        }
    }
    #endregion
    
    #region Lists
    public static List<GameObject> Instantiate(this List<GameObject> list)
    {
        if (list == null)
        {
            return null;
        }

        // The capacity is preset to the source count, and the result holds one clone per entry in
        // source order.
        List<GameObject> newList = new List<GameObject>(list.Count);

        for (int i = 0; i < list.Count; i++)
        {
            GameObject obj = Object.Instantiate(list[i].gameObject) as GameObject;
            newList.Add(obj);
        }

        return newList;
    }
    #endregion

    #region GameObject
    public static GameObject Instantiate(this GameObject obj)
    {
        if (obj == null)
        {
            return null;
        }

        GameObject go = Object.Instantiate(obj) as GameObject;
        return go;
    }

    public static T Instantiate<T>(this T obj) where T : Component
    {
        return Instantiate<T>(obj.gameObject);
    }

    /// <summary>
    /// Returns null when the source is null or when the clone has no T; otherwise returns the first
    /// T on the clone's root GameObject.
    /// </summary>
    public static T Instantiate<T>(this GameObject obj) where T : Component
    {
        if (obj == null)
        {
            return null;
        }

        GameObject go = Object.Instantiate(obj) as GameObject;
        
        if (go)
        {
            return go.GetComponent<T>();
        }

        return null;
    }

    public static T InstantiateWithTransform<T>(this Component obj) where T : Component
    {
        return InstantiateWithTransform<T>(obj.gameObject);
    }

    public static T InstantiateWithTransform<T>(this GameObject obj) where T : Component
    {
        // The clone starts without a parent. SetParent keeps its world pose, so the lines after it
        // set position and rotation in world space and localScale relative to the new parent.
        T clone = Instantiate<T>(obj);

        clone.transform.SetParent(obj.transform.parent);
        clone.transform.position = obj.transform.position;
        clone.transform.rotation = obj.transform.rotation;
        clone.transform.localScale = obj.transform.localScale;
        return clone;
    }

    public static GameObject InstantiateWithTransform(this GameObject obj)
    {
        GameObject go = Instantiate(obj);
        go.transform.SetParent(obj.transform.parent);
        go.transform.position = obj.transform.position;
        go.transform.rotation = obj.transform.rotation;
        go.transform.localScale = obj.transform.localScale;
        return go;
    }

    public static void ParentTo(this List<GameObject> list, GameObject newParent)
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].transform.parent = newParent.transform;
        }
    }
    #endregion  
}

/*
 * Apply visits every MonoBehaviour under the root, inactive ones included, and walks each one's
 * class chain for fields carrying SerializationOptions. A field that IsEmpty judges empty goes to
 * Inject, which searches by the first option set and writes an array, a list or one reference.
 * Apply then tests the field again, so RequireNotNull sees what was injected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Acts on SerializationOptions, as the editor did when a scene was saved: fills the empty
/// AutoInject (same GameObject), AutoInjectFromChildren and FindAll (whole scene) fields of every
/// behaviour under a root, then reports each RequireNotNull field still empty.
/// </summary>
public static class SerializationOptionsInjector
{
    /// <summary>
    /// DeclaredOnly, together with the base-type loop in Apply, makes each field be read once, at
    /// the class that declares it.
    /// </summary>
    private const BindingFlags FIELDS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                                        BindingFlags.DeclaredOnly;

    /// <summary>Returns how many RequireNotNull fields stay empty.</summary>
    public static int Apply(GameObject aRoot)
    {
        int lMisses = 0;
        foreach (MonoBehaviour lBehaviour in aRoot.GetComponentsInChildren<MonoBehaviour>(true))
        {
            // The walk stops before MonoBehaviour, so the engine's own base classes are not
            // scanned.
            for (Type lType = lBehaviour.GetType(); lType != null && lType != typeof(MonoBehaviour); lType = lType.BaseType)
            {
                foreach (FieldInfo lField in lType.GetFields(FIELDS))
                {
                    SerializationOptions lOptions = lField.GetCustomAttribute<SerializationOptions>();
                    if (lOptions == null)
                    {
                        continue;
                    }
                    if (IsEmpty(lField.GetValue(lBehaviour)))
                    {
                        Inject(lBehaviour, lField, lOptions);
                    }
                    if (lOptions.RequireNotNull && IsEmpty(lField.GetValue(lBehaviour)))
                    {
                        lMisses++;
                        Debug.LogError(lType.Name + "." + lField.Name + " on " + lBehaviour.name + " must not be null.", lBehaviour);
                    }
                }
            }
        }
        return lMisses;
    }

    private static void Inject(MonoBehaviour aBehaviour, FieldInfo aField, SerializationOptions aOptions)
    {
        // T[] gives T and a generic type gives its first argument, so List<Renderer> searches for
        // Renderer; any other type is searched as itself.
        Type lElementType = aField.FieldType.IsArray
            ? aField.FieldType.GetElementType()
            : aField.FieldType.IsGenericType ? aField.FieldType.GetGenericArguments()[0] : aField.FieldType;
        Object[] lFound;
        // Only the first option set, in this order, chooses the search.
        if (aOptions.AutoInject)
        {
            lFound = aBehaviour.GetComponents(lElementType);
        }
        else if (aOptions.AutoInjectFromChildren)
        {
            lFound = aBehaviour.GetComponentsInChildren(lElementType, true);
        }
        else if (aOptions.FindAll)
        {
            // Unlike the two searches above, this one skips inactive objects.
            lFound = Object.FindObjectsOfType(lElementType);
        }
        else
        {
            return;
        }
        if (aField.FieldType.IsArray)
        {
            // A typed array is built because lFound is Object[], which cannot be assigned to a
            // field of a narrower array type.
            Array lArray = Array.CreateInstance(lElementType, lFound.Length);
            Array.Copy(lFound, lArray, lFound.Length);
            aField.SetValue(aBehaviour, lArray);
        }
        else if (typeof(IList).IsAssignableFrom(aField.FieldType))
        {
            IList lList = (IList)Activator.CreateInstance(aField.FieldType);
            foreach (Object lItem in lFound)
            {
                lList.Add(lItem);
            }
            aField.SetValue(aBehaviour, lList);
        }
        else if (lFound.Length > 0)
        {
            // With no match the field stays empty and counts as a miss if it is required.
            aField.SetValue(aBehaviour, lFound[0]);
        }
    }

    private static bool IsEmpty(object aValue)
    {
        // The Object comparison uses the engine's equality, so a destroyed reference counts as
        // empty.
        return aValue == null || aValue is Object lObject && lObject == null || aValue is ICollection lCollection && lCollection.Count == 0;
    }
}

using System;
using System.Collections;
using UnityEngine;

namespace BelmeZa
{
    public static class MultiRoutine
    {
        /// <summary>A routine on aHost that ends when every one of aRoutines has ended.</summary>
        public static Coroutine StartCoroutines(MonoBehaviour aHost, Coroutine[] aRoutines)
        {
            return aHost.StartCoroutine(WaitAll(aRoutines));
        }

        private static IEnumerator WaitAll(Coroutine[] aRoutines)
        {
            foreach (Coroutine lRoutine in aRoutines)
            {
                yield return lRoutine;
            }
        }

        public static Coroutine StartCoroutineAdvanced(this MonoBehaviour aHost, IEnumerator aRoutine)
        {
            return aHost.StartCoroutine(aRoutine);
        }
    }

    public static class EnumUtil
    {
        /// <summary>The attribute T on the enum value's field, or null.</summary>
        public static T GetAttribute<T>(Enum aValue) where T : Attribute
        {
            System.Reflection.FieldInfo lField = aValue.GetType().GetField(aValue.ToString());
            return lField == null ? null : (T)Attribute.GetCustomAttribute(lField, typeof(T));
        }
    }
}

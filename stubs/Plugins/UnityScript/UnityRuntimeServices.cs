// Stand-in for UnityScript's UnityRuntimeServices: the helpers compiled UnityScript loops call.
using System;
using System.Collections;

namespace UnityScript.Lang
{
    public static class UnityRuntimeServices
    {
        /// <summary>An enumerator over aObject (anything enumerable, e.g. a Transform's children).</summary>
        public static IEnumerator GetEnumerator(object aObject)
        {
            if (aObject is IEnumerable lEnumerable)
            {
                return lEnumerable.GetEnumerator();
            }
            throw new ArgumentException("Cannot enumerate " + (aObject == null ? "null" : aObject.GetType().Name));
        }

        /// <summary>
        /// Writes a loop variable back into the collection being enumerated; only value-type items
        /// need that, and the callers enumerate reference types, so nothing is written.
        /// </summary>
        public static void Update(IEnumerator aEnumerator, object aValue)
        {
        }
    }
}

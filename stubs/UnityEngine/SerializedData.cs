// Stand-in for the Unity engine's serializer: which fields are serialized, copying them for
// Instantiate, and filling them from a JSON data file (the form of this project's data assets).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
    internal static class SerializedData
    {
        private const BindingFlags FIELDS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                                            BindingFlags.DeclaredOnly;

        internal static FieldInfo FindField(Type aType, string aName)
        {
            for (Type lType = aType; lType != null; lType = lType.BaseType)
            {
                FieldInfo lField = lType.GetField(aName, FIELDS);
                if (lField != null)
                {
                    return lField;
                }
            }
            return null;
        }

        /// <summary>The fields the engine keeps: the script's serialized ones, every stored field of an engine type.</summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type aType)
        {
            for (Type lType = aType; lType != null && lType != typeof(object); lType = lType.BaseType)
            {
                bool lEngineType = lType.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo lField in lType.GetFields(FIELDS))
                {
                    if (lField.IsNotSerialized || lField.IsInitOnly || lField.IsLiteral ||
                        typeof(Delegate).IsAssignableFrom(lField.FieldType))
                    {
                        continue;
                    }
                    if (lEngineType || lField.IsPublic || lField.IsDefined(typeof(SerializeField), false))
                    {
                        yield return lField;
                    }
                }
            }
        }

        private static bool IsSerializableClass(Type aType)
        {
            return aType.IsClass && aType.IsSerializable && aType.Assembly != typeof(object).Assembly &&
                   !typeof(Delegate).IsAssignableFrom(aType);
        }

        internal static void Copy(object aSource, object aTarget, Dictionary<object, object> aMap)
        {
            foreach (FieldInfo lField in SerializedFields(aSource.GetType()))
            {
                lField.SetValue(aTarget, CopyValue(lField.GetValue(aSource), aMap, 0));
            }
        }

        private static object CopyValue(object aValue, Dictionary<object, object> aMap, int aDepth)
        {
            switch (aValue)
            {
                case null:
                    return null;
                case Object lObject:
                    return aMap.TryGetValue(lObject, out object lMapped) ? lMapped : lObject;
                case string _:
                    return aValue;
                case Array lArray:
                    Array lNewArray = Array.CreateInstance(lArray.GetType().GetElementType(), lArray.Length);
                    for (int i = 0; i < lArray.Length; i++)
                    {
                        lNewArray.SetValue(CopyValue(lArray.GetValue(i), aMap, aDepth + 1), i);
                    }
                    return lNewArray;
            }
            Type lType = aValue.GetType();
            if (lType.IsValueType)
            {
                return aValue;
            }
            if (lType.IsGenericType && lType.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList lNewList = (IList)Activator.CreateInstance(lType);
                foreach (object lItem in (IList)aValue)
                {
                    lNewList.Add(CopyValue(lItem, aMap, aDepth + 1));
                }
                return lNewList;
            }
            if (IsSerializableClass(lType) && aDepth < 10)
            {
                object lCopy = Create(lType);
                foreach (FieldInfo lField in SerializedFields(lType))
                {
                    lField.SetValue(lCopy, CopyValue(lField.GetValue(aValue), aMap, aDepth + 1));
                }
                return lCopy;
            }
            // A reference of a type Unity cannot serialize, such as a Dictionary in a public
            // field, goes to the copy as the same shared object, whereas Unity would not carry it
            // into the clone.
            return aValue;
        }

        private static object Create(Type aType)
        {
            return aType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(aType, true)
                : RuntimeHelpers.GetUninitializedObject(aType);
        }

        #region JSON data

        /// <summary>Fills aTarget's serialized fields from a JSON object, field name to value.</summary>
        internal static void Fill(object aTarget, JsonElement aData)
        {
            foreach (JsonProperty lProperty in aData.EnumerateObject())
            {
                // Any instance field of that name is filled, including private, [NonSerialized] or
                // readonly ones that Unity's serializer would skip; keys that match no field are
                // ignored.
                FieldInfo lField = FindField(aTarget.GetType(), lProperty.Name);
                if (lField == null)
                {
                    continue;
                }
                lField.SetValue(aTarget, Read(lProperty.Value, lField.FieldType, lField.GetValue(aTarget)));
            }
        }

        internal static object Read(JsonElement aData, Type aType, object aExisting = null)
        {
            if (aData.ValueKind == JsonValueKind.Null)
            {
                return null;
            }
            if (typeof(Object).IsAssignableFrom(aType))
            {
                return Resources.Load(aData.GetString(), aType);
            }
            if (aType == typeof(string))
            {
                return aData.ValueKind == JsonValueKind.String ? aData.GetString() : aData.GetRawText();
            }
            if (aType.IsEnum)
            {
                return aData.ValueKind == JsonValueKind.String
                    ? Enum.Parse(aType, aData.GetString())
                    : Enum.ToObject(aType, aData.GetInt32());
            }
            if (aType == typeof(bool))
            {
                return aData.GetBoolean();
            }
            if (aType.IsPrimitive || aType == typeof(decimal))
            {
                return Convert.ChangeType(aData.GetDouble(), aType);
            }
            if (aType.IsArray)
            {
                Type lElement = aType.GetElementType();
                object[] lItems = aData.EnumerateArray().Select(e => Read(e, lElement)).ToArray();
                Array lArray = Array.CreateInstance(lElement, lItems.Length);
                for (int i = 0; i < lItems.Length; i++)
                {
                    lArray.SetValue(lItems[i], i);
                }
                return lArray;
            }
            if (aType.IsGenericType && aType.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList lList = (IList)Activator.CreateInstance(aType);
                foreach (JsonElement lItem in aData.EnumerateArray())
                {
                    lList.Add(Read(lItem, aType.GetGenericArguments()[0]));
                }
                return lList;
            }
            object lObject = aExisting ?? Create(aType);
            Fill(lObject, aData);
            return lObject;
        }

        #endregion
    }
}

// Stand-in for the Unity engine's serializer filling a new component: a serialized field of a
// [Serializable] class is never null, it holds a new default instance (nested ones too).
using System;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Engine
    {
        private const int MAX_SERIALIZED_DEPTH = 7;

        internal static void CreateSerializedDefaults(object aTarget, int aDepth)
        {
            foreach (FieldInfo lField in SerializedData.SerializedFields(aTarget.GetType()))
            {
                Type lType = lField.FieldType;
                if (aDepth >= MAX_SERIALIZED_DEPTH || lField.GetValue(aTarget) != null || !lType.IsClass ||
                    (lType.Attributes & TypeAttributes.Serializable) == 0 || lType.Assembly == typeof(object).Assembly ||
                    typeof(Object).IsAssignableFrom(lType) || typeof(Delegate).IsAssignableFrom(lType) ||
                    lType.IsAbstract || lType.GetConstructor(BindingFlags.Instance | BindingFlags.Public |
                                                             BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
                {
                    continue;
                }
                object lValue = Activator.CreateInstance(lType, true);
                lField.SetValue(aTarget, lValue);
                CreateSerializedDefaults(lValue, aDepth + 1);
            }
        }
    }
}

// Stand-in for Boo's RuntimeServices (Boo.Lang.Runtime): the dynamic operations compiled
// UnityScript calls.
using System;
using System.Globalization;
using System.Reflection;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>String concatenation; null stands for the empty string.</summary>
        public static string op_Addition(string aLeft, object aRight)
        {
            return aLeft + Convert.ToString(aRight, CultureInfo.InvariantCulture);
        }

        /// <summary>aValue converted to aType: as is, by a numeric conversion, or by a conversion operator.</summary>
        public static object Coerce(object aValue, Type aType)
        {
            if (aValue == null)
            {
                return aType.IsValueType ? Activator.CreateInstance(aType) : null;
            }
            if (aType.IsInstanceOfType(aValue))
            {
                return aValue;
            }
            foreach (Type lOwner in new[] { aValue.GetType(), aType })
            {
                foreach (MethodInfo lMethod in lOwner.GetMethods(BindingFlags.Public | BindingFlags.Static))
                {
                    if ((lMethod.Name == "op_Implicit" || lMethod.Name == "op_Explicit") && lMethod.ReturnType == aType)
                    {
                        ParameterInfo[] lParameters = lMethod.GetParameters();
                        if (lParameters.Length == 1 && lParameters[0].ParameterType.IsInstanceOfType(aValue))
                        {
                            return lMethod.Invoke(null, new[] { aValue });
                        }
                    }
                }
            }
            if (aValue is IConvertible && typeof(IConvertible).IsAssignableFrom(aType))
            {
                return Convert.ChangeType(aValue, aType, CultureInfo.InvariantCulture);
            }
            throw new InvalidCastException("Cannot coerce " + aValue.GetType().Name + " to " + aType.Name);
        }
    }
}

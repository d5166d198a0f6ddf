/*
 * Checks whether a TriStateBool is set and converts a set value to bool.
 */
using System;

namespace BelmeZa
{
    public static class TriStateBoolExtension
    {
        public static bool IsDefined(this TriStateBool vTsb)
        {
            return vTsb != TriStateBool.Undefined;
        }

        public static bool ToBool(this TriStateBool vTsb)
        {
            if (IsDefined(vTsb: vTsb))
                return TriStateBool.True == vTsb;

            // Undefined has no bool meaning, so conversion throws instead of picking a default.
            throw new InvalidCastException(message: "TriStateBool.Undefined cannot be converted to a bool value.");
        }
    }
}

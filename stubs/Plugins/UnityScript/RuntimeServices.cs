// Stand-in for Boo's RuntimeServices (Boo.Lang.Runtime): the dynamic operations compiled
// UnityScript calls.
using System;
using System.Globalization;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>String concatenation; null stands for the empty string.</summary>
        public static string op_Addition(string aLeft, object aRight)
        {
            return aLeft + Convert.ToString(aRight, CultureInfo.InvariantCulture);
        }
    }
}

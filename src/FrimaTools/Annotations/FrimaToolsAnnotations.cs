using System;

namespace FrimaTools.Annotations
{
    /// <summary>
    /// Marks a member that is used without a visible caller (by the engine, by reflection or from
    /// the inspector), so that it is not reported as unused.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class UsedImplicitlyAttribute : Attribute
    {
    }
}

// Stand-in for nothing in Unity: a hook by which plug-in stand-ins clear their static state when a
// test resets the engine (Engine.Reset).
using System;

namespace UnityEngine
{
    public static partial class Engine
    {
        /// <summary>Raised by Reset after the engine's own state is cleared; kept across resets.</summary>
        public static event Action Resetting;

        private static void RaiseResetting()
        {
            Resetting?.Invoke();
        }
    }
}

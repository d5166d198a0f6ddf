// Stand-in for the Unity engine's Time: the clocks that the frame loop (Engine.Step) advances.
namespace UnityEngine
{
    public static class Time
    {
        private static float s_TimeScale = 1f;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float fixedTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static int frameCount { get; private set; }

        internal static void Advance(float aRealDelta)
        {
            frameCount++;
            unscaledDeltaTime = aRealDelta;
            unscaledTime += aRealDelta;
            // This moves only by each frame's delta, not with the wall clock between frames as in
            // Unity.
            realtimeSinceStartup += aRealDelta;
            deltaTime = System.Math.Min(aRealDelta, maximumDeltaTime) * s_TimeScale;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
        }

        internal static void ResetState()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = realtimeSinceStartup = 0f;
            timeSinceLevelLoad = fixedTime = 0f;
            fixedDeltaTime = 0.02f;
            frameCount = 0;
            s_TimeScale = 1f;
        }
    }
}

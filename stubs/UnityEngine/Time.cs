// Stand-in for Unity's UnityEngine.Time (the host's player loop advances it) and Input (axes the
// host sets).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static double t, real, fixedLeft;
        internal static bool inFixed;
        static float delta = 0.02f;

        public static float time { get { return (float)t; } }
        public static float deltaTime { get { return inFixed ? fixedDeltaTime : delta; } internal set { delta = value; } }
        public static float unscaledDeltaTime { get; internal set; } = 0.02f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; internal set; }
        public static float realtimeSinceStartup { get { return (float)real; } }

        internal static void Reset()
        {
            t = real = fixedLeft = 0;
            inFixed = false;
            delta = unscaledDeltaTime = fixedDeltaTime = 0.02f;
            timeScale = 1;
            frameCount = 0;
        }
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>
        /// An axis name that was never set gives 0 here, while Unity throws an ArgumentException
        /// for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out var v) ? v : 0; }
    }
}

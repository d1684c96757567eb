// Stand-in for Unity's Time and Random: simulated time advanced by EngineHost, a seedable generator.
using System;

namespace UnityEngine
{
    public static class Time
    {
        static double s_Time;
        static double s_Unscaled;
        static double s_FixedTime;
        static float s_DeltaTime;
        static float s_UnscaledDelta;
        static bool s_InFixed;

        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount { get; private set; }

        internal static double timeExact
        {
            get { return s_Time; }
        }

        public static float time
        {
            get { return (float)(s_InFixed ? s_FixedTime : s_Time); }
        }

        public static float deltaTime
        {
            get { return s_InFixed ? fixedDeltaTime : s_DeltaTime; }
        }

        public static float smoothDeltaTime
        {
            // Gives the last frame's scaled step unsmoothed, where Unity averages it over recent
            // frames.
            get { return s_DeltaTime; }
        }

        public static float unscaledDeltaTime
        {
            get { return s_UnscaledDelta; }
        }

        public static float realtimeSinceStartup
        {
            // The sum of simulated unscaled steps rather than the real wall-clock time Unity
            // reports.
            get { return (float)s_Unscaled; }
        }

        internal static void Reset()
        {
            s_Time = s_Unscaled = s_FixedTime = 0;
            s_DeltaTime = s_UnscaledDelta = 0f;
            s_InFixed = false;
            timeScale = 1f;
            frameCount = 0;
        }

        internal static void Advance(float step)
        {
            frameCount++;
            s_UnscaledDelta = step;
            s_DeltaTime = step * timeScale;
            s_Unscaled += step;
            s_Time += s_DeltaTime;
        }

        // Runs the fixed steps that fit into the time passed; true while inside one.
        internal static bool NextFixedStep()
        {
            if (fixedDeltaTime > 0f && s_FixedTime + fixedDeltaTime <= s_Time + 1e-6)
            {
                s_FixedTime += fixedDeltaTime;
                s_InFixed = true;
                return true;
            }
            s_InFixed = false;
            return false;
        }
    }

    public static class Random
    {
        static int s_Seed;
        static System.Random s_Random = new System.Random(0);

        public static int seed
        {
            get { return s_Seed; }
            set { InitState(value); }
        }

        public static void InitState(int seed)
        {
            s_Seed = seed;
            s_Random = new System.Random(seed);
        }

        public static float value
        {
            get { return (float)s_Random.NextDouble(); }
        }

        // int: max exclusive; float: max inclusive
        public static int Range(int min, int max)
        {
            if (max <= min)
                return min;
            return s_Random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (float)s_Random.NextDouble() * (max - min);
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 v;
                do
                    v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                while (v.sqrMagnitude > 1f);
                return v;
            }
        }

        public static Quaternion rotationUniform
        {
            get
            {
                float u1 = value, u2 = value * 2f * Mathf.PI, u3 = value * 2f * Mathf.PI;
                float a = Mathf.Sqrt(1f - u1), b = Mathf.Sqrt(u1);
                return new Quaternion(a * Mathf.Sin(u2), a * Mathf.Cos(u2), b * Mathf.Sin(u3), b * Mathf.Cos(u3));
            }
        }
    }
}

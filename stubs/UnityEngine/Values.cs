// Stand-in for the Unity engine's value types, services and UI (not the engine itself): vectors,
// colours, time, logging, the platform and UnityEngine.UI, only what the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

        /// <summary>
        /// Any index but 0 or 1 gives z here; Unity throws for an index outside 0 to 2.
        /// </summary>
        public float this[int index] => index == 0 ? x : index == 1 ? y : z;
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : new Vector3();
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");

        // Never overshoots the target.
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 way = target - current;
            return way.magnitude <= maxDistanceDelta ? target : current + way.normalized * maxDistanceDelta;
        }
    }

    public struct Color
    {
        public float r, g, b;

        public Color(float r, float g, float b) => (this.r, this.g, this.b) = (r, g, b);

        public static Color green => new Color(0, 1, 0);
        public static Color red => new Color(1, 0, 0);
        public static Color Lerp(Color from, Color to, float t) => new Color(Mix(from.r, to.r, t), Mix(from.g, to.g, t), Mix(from.b, to.b, t));
        static float Mix(float from, float to, float t) => from + (to - from) * Math.Clamp(t, 0, 1);
        public override string ToString() => FormattableString.Invariant($"RGB({r:0.##}, {g:0.##}, {b:0.##})");
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts 0.02 s here; Unity's deltaTime varies from frame to frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    // Logs go to the console and are kept until the scene is emptied.
    public static class Debug
    {
        public static readonly List<string> Logged = new List<string>();

        public static void Log(object message)
        {
            Logged.Add(message.ToString());
            Console.WriteLine("log: " + message);
        }

        public static void LogWarning(object message) => Log("warning: " + message);
        public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
    }

    public enum RuntimePlatform
    {
        Android,
        LinuxPlayer
    }

    // This machine's platform unless set.
    public static class Application
    {
        /// <summary>
        /// A settable field here, while Unity's platform is read-only.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
    }

    public class SerializeField : Attribute
    {
    }

    public static class Random
    {
    }
}

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        /// <summary>
        /// Not clamped to minValue and maxValue here, unlike Unity's Slider.
        /// </summary>
        public float value;
        public float minValue;
        public float maxValue = 1;
        public bool wholeNumbers;
    }

    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Color color;
    }
}

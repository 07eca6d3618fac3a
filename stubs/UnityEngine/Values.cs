// Stands in for the Unity engine, which cannot run here: its values, clock, resources, log,
// application and screen settings. It draws nothing.
using System;

namespace UnityEngine
{
    public record struct Vector2(float x, float y)
    {
        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var delta = target - current;
            var distance = (float)Math.Sqrt(delta.x * delta.x + delta.y * delta.y + delta.z * delta.z);
            if (distance <= maxDistanceDelta)
                return target;
            var step = maxDistanceDelta / distance;
            return new Vector3(current.x + delta.x * step, current.y + delta.y * step, current.z + delta.z * step);
        }
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color white
        {
            get { return new Color(1, 1, 1, 1); }
        }
    }

    public static class Mathf
    {
        public static float Round(float f)
        {
            return (float)Math.Round(f);
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    /// <summary>
    /// The host's frame step moves the clock on by one frame of 1/30 s.
    /// </summary>
    public static class Time
    {
        public static float time { get; internal set; }

        public static float deltaTime
        {
            get { return 1 / 30f; }
        }
    }

    /// <summary>
    /// No art ships: every texture is a blank placeholder named by the path asked for.
    /// </summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new()
        {
            return new T { name = path };
        }
    }

    public enum LogType
    {
        Error,
        Log
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Application.Log(message, LogType.Log);
        }

        public static void LogError(object message)
        {
            Application.Log(message, LogType.Error);
        }
    }

    public enum RuntimePlatform
    {
        Android
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static event Action quitting;

        /// <summary>
        /// The stand-in is the phone player.
        /// </summary>
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        /// <summary>
        /// Saves PlayerPrefs, as the engine does on quitting, and tells the host to end.
        /// </summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            quitting?.Invoke();
        }

        internal static void Log(object message, LogType type)
        {
            logMessageReceived?.Invoke(message.ToString(), string.Empty, type);
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum ScreenOrientation
    {
        AutoRotation
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; }
        public static bool autorotateToLandscapeRight { get; set; }
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static ScreenOrientation orientation { get; set; }
    }
}

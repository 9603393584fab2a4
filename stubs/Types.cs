// Stand-in for the Unity engine: values, time, screen, input, Random, Debug and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Matrix4x4
    {
        internal Vector3 scale;

        /// <summary>
        /// Keeps only the scale vector, unlike Unity, whose Matrix4x4.Scale fills a full 4x4
        /// scaling matrix.
        /// </summary>
        public static Matrix4x4 Scale(Vector3 vector) => new Matrix4x4 { scale = vector };
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max) => Math.Min(Math.Max(value, min), max);
        public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);
        public static float Abs(float f) => Math.Abs(f);
    }

    /// <summary>
    /// One generator with a fixed seed, so that runs repeat.
    /// </summary>
    public static class Random
    {
        internal const int Seed = 4;
        internal static System.Random generator = new System.Random(Seed);

        public static int Range(int min, int max) => generator.Next(min, max);
        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float timeScale = 1;

        /// <summary>
        /// Frames run at Engine.FrameRate a second of scaled time.
        /// </summary>
        public static float deltaTime => timeScale / Engine.FrameRate;
    }

    public static class Screen
    {
        public static int sleepTimeout;
        /// <summary>
        /// Gives a fixed 800 by 480 screen, where Unity reports the real display size.
        /// </summary>
        public static int width => 800;
        public static int height => 480;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum DeviceType
    {
        Desktop
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Always reports Desktop with a fixed model string, where Unity reports the actual device.
        /// </summary>
        public static DeviceType deviceType => DeviceType.Desktop;
        public static string deviceModel => "Engine stand-in";
    }

    public static class Application
    {
        public static int targetFrameRate;

        /// <summary>
        /// Takes effect at the end of the frame after this one.
        /// </summary>
        public static void LoadLevel(int index)
        {
            Engine.pendingLevel = index;
            Engine.askedFrame = Engine.frame;
        }
    }

    public static class Input
    {
        /// <summary>
        /// Only button 0 can ever read as pressed here, where Unity reports every mouse button.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && Engine.mouseUp;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// Ints kept in PlayerPrefs.txt in the working folder, one key=value a line, read and written on each call.
    /// </summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Read().TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(FileName, prefs.Select(p => p.Key + "=" + p.Value));
        }

        static Dictionary<string, int> Read()
        {
            if (!File.Exists(FileName))
                return new Dictionary<string, int>();
            return File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
        }
    }
}

// A stand-in for the Unity engine, not the engine: values, time, input, settings and the other
// engine statics that the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white
        {
            get { return new Color(1f, 1f, 1f); }
        }
    }

    public static class Mathf
    {
        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }
    }

    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        // Both ends included.
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * (float)(generator.Next(0, 1000001) / 1000000.0);
        }

        // The upper end excluded.
        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive > minInclusive ? generator.Next(minInclusive, maxExclusive) : minInclusive;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Print(message.ToString());
        }
    }

    public static class Time
    {
        // The frame's step times timeScale.
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    public enum KeyCode
    {
        None,
        A,
        D,
        S,
        Escape,
        Return
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();

        // Only in the frame the key went down.
        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }
    }

    public static class Application
    {
        public static bool isMobilePlatform;
        // The game's version, as its build sets it.
        public static string version = "";
        public static bool quitCalled;

        public static void Quit()
        {
            quitCalled = true;
            Engine.Print("quit");
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public static class RenderSettings
    {
        public static Color ambientLight = new Color(0.88f, 0.88f, 0.88f);
    }

    public class Camera : Behaviour
    {
        public float farClipPlane = 100f;

        public static Camera main
        {
            get { return Object.FindObjectOfType<Camera>(); }
        }
    }

    // Kept across scene loads and, when the host names a file, across runs.
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> prefs = new Dictionary<string, object>();
        private static string file;

        public static void UseFile(string path)
        {
            file = path;
            prefs.Clear();
            if (File.Exists(path))
            {
                foreach (string[] entry in File.ReadAllLines(path).Select(line => line.Split('\t')))
                {
                    prefs[entry[0]] = entry[1] == "int" ? int.Parse(entry[2]) : entry[2];
                }
            }
        }

        public static string GetString(string key)
        {
            return prefs.TryGetValue(key, out object value) && value is string s ? s : "";
        }

        public static int GetInt(string key)
        {
            return prefs.TryGetValue(key, out object value) && value is int i ? i : 0;
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
            Save();
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
            Save();
        }

        public static bool HasKey(string key)
        {
            return prefs.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            prefs.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            prefs.Clear();
            Save();
        }

        private static void Save()
        {
            if (file != null)
            {
                File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t" + p.Value));
            }
        }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines)
        {
        }
    }

    public class SerializeField : Attribute
    {
    }
}

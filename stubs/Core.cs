// Stand-in for the Unity engine: time, input, camera, saving, logging and the plain state holders
// for what the engine would draw or play.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static partial class Engine
    {
        // What the host's input devices report; a pressed key or click lasts one frame.
        public static void Press(KeyCode key) { Input.down.Add(key); }
        public static void Hold(KeyCode key) { Input.held.Add(key); }
        public static void Release(KeyCode key) { Input.held.Remove(key); }
        public static void Click() { Input.clicked = true; }
        public static void Pointer(float x, float y) { Input.mousePosition = new Vector3(x, y, 0); }
    }

    public static class Time
    {
        internal static double now;
        internal static bool inFixedStep;
        public static float timeScale = 1f;
        public static float time { get { return (float)now; } }
        public static float deltaTime { get { return inFixedStep ? Engine.FrameLength : Engine.FrameLength * timeScale; } }

        internal static void Advance() { now += Engine.FrameLength * timeScale; }

        internal static void Reset()
        {
            now = 0;
            timeScale = 1f;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public enum KeyCode
    {
        None, Space, Escape, LeftShift, Alpha0, Alpha1, A, D, H, R, S, W, UpArrow, DownArrow, LeftArrow, RightArrow
    }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>();
        internal static bool clicked;
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && clicked; }

        public static float GetAxisRaw(string axisName)
        {
            bool vertical = axisName == "Vertical";
            float axis = 0f;
            if (Held(vertical ? KeyCode.W : KeyCode.D) || Held(vertical ? KeyCode.UpArrow : KeyCode.RightArrow))
            {
                axis += 1f;
            }
            if (Held(vertical ? KeyCode.S : KeyCode.A) || Held(vertical ? KeyCode.DownArrow : KeyCode.LeftArrow))
            {
                axis -= 1f;
            }
            return axis;
        }

        static bool Held(KeyCode key) { return held.Contains(key) || down.Contains(key); }

        internal static void EndFrame()
        {
            down.Clear();
            clicked = false;
        }

        internal static void Reset()
        {
            EndFrame();
            held.Clear();
            mousePosition = Vector3.zero;
        }
    }

    // An orthographic camera on a screen of pixelWidth by pixelHeight pixels.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public int pixelWidth = 800, pixelHeight = 600;

        public static Camera main { get { return Engine.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2f * orthographicSize / pixelHeight;
            Vector3 center = transform.position;
            return new Vector3(center.x + (position.x - pixelWidth / 2f) * unitsPerPixel, center.y + (position.y - pixelHeight / 2f) * unitsPerPixel, center.z + position.z);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        public static void Quit() { Engine.QuitRequested = true; }
    }

    // Kept in a file, so a save outlives the program.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values = new Dictionary<string, string>();
        static string path;

        internal static void Open(string file)
        {
            path = file;
            values.Clear();
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    int tab = line.IndexOf('\t');
                    values[line.Substring(0, tab)] = line.Substring(tab + 1);
                }
            }
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static string GetString(string key) { return values.TryGetValue(key, out string v) && v.StartsWith("s") ? v.Substring(1) : ""; }
        public static float GetFloat(string key) { return values.TryGetValue(key, out string v) && v.StartsWith("f") ? float.Parse(v.Substring(1), CultureInfo.InvariantCulture) : 0f; }
        public static void SetString(string key, string value) { Write(key, "s" + value); }
        public static void SetFloat(string key, float value) { Write(key, "f" + value.ToString("R", CultureInfo.InvariantCulture)); }

        public static void DeleteKey(string key)
        {
            values.Remove(key);
            Save();
        }

        static void Write(string key, string value)
        {
            values[key] = value;
            Save();
        }

        static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllLines(path, values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public static class Random
    {
        internal static System.Random state = new System.Random(0);

        public static int Range(int minInclusive, int maxExclusive) { return state.Next(minInclusive, maxExclusive); }
        /// <summary>
        /// This never returns max, because NextDouble stays below 1. Unity's float Range can return
        /// max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)state.NextDouble() * (max - min); }
    }

    public class Animator : Behaviour
    {
        public Dictionary<string, object> parameters = new Dictionary<string, object>();

        /// <summary>
        /// This stub counts calls. In Unity a trigger is a flag that clears once a transition uses
        /// it.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = parameters.TryGetValue(name, out object n) ? (int)n + 1 : 1; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public int timesPlayed;

        /// <summary>
        /// Play only counts calls here; Unity would play the clip.
        /// </summary>
        public void Play() { timesPlayed++; }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public class TrailRenderer : Component
    {
        public bool emitting = true;
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color color, float time)
        {
            this.color = color;
            this.time = time;
        }
    }

    public class Gradient
    {
        public GradientColorKey[] colorKeys = new GradientColorKey[0];

        public Color Evaluate(float time)
        {
            GradientColorKey[] keys = colorKeys.OrderBy(k => k.time).ToArray();
            if (keys.Length == 0)
            {
                return Color.white;
            }
            for (int i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    float t = Mathf.Clamp01((time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
                    return Color.Lerp(keys[i - 1].color, keys[i].color, t);
                }
            }
            return keys[keys.Length - 1].color;
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}

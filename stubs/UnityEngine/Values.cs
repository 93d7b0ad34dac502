// Stand-in for the Unity engine: values, time, input, saved settings, resources and scene loading.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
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

        public static Vector3 forward => new Vector3(0f, 0f, 1f);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => "(" + x.ToString("F1", System.Globalization.CultureInfo.InvariantCulture) + ", " + y.ToString("F1", System.Globalization.CultureInfo.InvariantCulture) + ", " + z.ToString("F1", System.Globalization.CultureInfo.InvariantCulture) + ")";
    }

    // Holds the rotation as Euler angles.
    public struct Quaternion
    {
        internal Vector3 eulerAngles;

        public static Quaternion identity => new Quaternion();

        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

        internal static float Clamp01(float value) => Math.Max(0f, Math.Min(1f, value));

        public static float Round(float f) => (float)Math.Round(f);
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        // The maximum is excluded.
        public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);
    }

    public static class Time
    {
        // The frame's step times timeScale.
        public static float deltaTime { get; internal set; }

        public static float timeScale = 1f;
    }

    public enum KeyCode
    {
        LeftArrow,
        RightArrow
    }

    public static class Input
    {
        public static bool GetMouseButtonDown(int button) => button == 0 && Host.mouseDown;

        public static Vector3 mousePosition => Host.mousePosition;

        public static bool GetKeyDown(KeyCode key) => Host.keyDown == key;
    }

    // Kept in memory, and in a file once the host names one with KeepIn.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;

        // Reads the file if it exists; every SetInt writes it back.
        public static void KeepIn(string path)
        {
            file = path;
            values.Clear();
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    int split = line.LastIndexOf('=');
                    values[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
                }
            }
        }

        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            if (file != null)
                File.WriteAllLines(file, values.Select(pair => pair.Key + "=" + pair.Value));
        }

        public static bool HasKey(string key) => values.ContainsKey(key);

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public class Sprite : Object
    {
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    // Loads from the Resources folder beside the built program: .txt or .xml as a TextAsset, an image as a Sprite
    // named after the file (its pixels are not read); null when there is no such file.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", path);
            string name = Path.GetFileName(path);
            if (typeof(T) == typeof(TextAsset))
            {
                foreach (string extension in new[] { ".txt", ".xml" })
                {
                    if (File.Exists(file + extension))
                        return (T)(Object)new TextAsset { name = name, text = File.ReadAllText(file + extension) };
                }
            }
            if (typeof(T) == typeof(Sprite) && new[] { ".png", ".jpg" }.Any(extension => File.Exists(file + extension)))
                return (T)(Object)new Sprite { name = name };
            return null;
        }
    }

    // progress stops at 0.9 while allowSceneActivation is false; once it is true the scene switches on the next frame.
    public class AsyncOperation
    {
        readonly string scene;

        internal AsyncOperation(string scene)
        {
            this.scene = scene;
        }

        public bool isDone { get; internal set; }

        public float progress => isDone ? 1f : scene == null ? 0f : 0.9f;

        public bool allowSceneActivation
        {
            set
            {
                if (value && scene != null)
                {
                    Host.nextScene = scene;
                    Host.nextLoad = this;
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Switches at the start of the next frame; a name that nothing registered prints an error and the scene stays.
        public static void LoadScene(string sceneName)
        {
            if (Host.Known(sceneName))
                Host.nextScene = sceneName;
        }
    }
}

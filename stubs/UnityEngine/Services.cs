// Stand-in for the Unity engine: clock, input, screen, PlayerPrefs, log, resources and the
// attributes that src/ names.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        static double levelLoadedAt;

        public static float deltaTime { get; private set; }
        /// <summary>
        /// Returns the last step unchanged in this stub, whereas Unity gives a smoothed average of
        /// recent frame times.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float time { get { return (float)now; } }
        /// <summary>
        /// Follows the simulated clock here, the same as time; in Unity it is real time since
        /// startup and is not affected by Time.timeScale.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)now; } }
        public static float timeSinceLevelLoad { get { return (float)(now - levelLoadedAt); } }

        internal static void Reset()
        {
            now = 0;
            levelLoadedAt = 0;
            deltaTime = 0;
        }

        internal static void Advance(float step)
        {
            deltaTime = step;
            // Rounded to the microsecond, so that 50 steps of 0.02 make exactly one second.
            now = Math.Round(Engine.frameCount * (double)step, 6);
        }

        internal static void LevelLoaded()
        {
            levelLoadedAt = now;
        }
    }

    public enum KeyCode
    {
        Escape
    }

    /// <summary>
    /// The host sets the mouse; a press or release is seen for one frame.
    /// </summary>
    public static class Input
    {
        static bool held, down, up;

        public static Vector3 mousePosition { get; set; }

        public static void SetMouseButton(bool pressed)
        {
            if (pressed != held)
            {
                down = pressed;
                up = !pressed;
            }
            held = pressed;
        }

        /// <summary>
        /// Only button 0 is tracked in this stub; Unity also reports the other mouse buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

        /// <summary>
        /// The device has no keyboard, so no key is ever held.
        /// </summary>
        public static bool GetKey(KeyCode key) { return false; }

        internal static void EndFrame()
        {
            down = false;
            up = false;
        }

        internal static void Reset()
        {
            held = down = up = false;
            mousePosition = Vector3.zero;
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;

        /// <summary>
        /// The fullscreen argument is ignored in this stub, while Unity applies it.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    /// <summary>
    /// Kept in memory, written to FilePath by Save and read back at the next start.
    /// </summary>
    public static class PlayerPrefs
    {
        public static string FilePath = "PlayerPrefs.txt";
        static Dictionary<string, string> values = new Dictionary<string, string>();

        internal static void Load()
        {
            values = new Dictionary<string, string>();
            if (!File.Exists(FilePath))
                return;
            foreach (var line in File.ReadAllLines(FilePath))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0)
                    values[line.Substring(0, tab)] = line.Substring(tab + 1);
            }
        }

        public static void Save()
        {
            var lines = new List<string>();
            foreach (var pair in values)
                lines.Add(pair.Key + "\t" + pair.Value);
            File.WriteAllLines(FilePath, lines);
        }

        public static void DeleteAll()
        {
            values.Clear();
            File.Delete(FilePath);
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            string value;
            return values.TryGetValue(key, out value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetInt(string key, int value) { values[key] = value.ToString(CultureInfo.InvariantCulture); }

        public static string GetString(string key, string defaultValue)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value) { values[key] = value; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        /// <summary>
        /// Prints "open" and the address to standard output, instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("open " + url); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>
    /// Text assets are the files under Resources/ beside the program, looked up without their
    /// extension.
    /// </summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            // Only TextAsset loads in this stub and any other type gives null; Unity's
            // Resources.Load also loads prefabs, sprites and other asset types.
            if (typeof(T) != typeof(TextAsset) || !Directory.Exists(folder))
                return null;
            foreach (var file in Directory.GetFiles(folder, Path.GetFileName(path) + ".*"))
                return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) } as T;
            return null;
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Sets the object's public and [SerializeField] fields that the JSON object names; other
        /// fields keep their values.
        /// </summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            var options = new JsonSerializerOptions { IncludeFields = true };
            using (var document = JsonDocument.Parse(json))
            {
                foreach (var property in document.RootElement.EnumerateObject())
                {
                    FieldInfo field = objectToOverwrite.GetType().GetField(property.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (field != null && (field.IsPublic || field.IsDefined(typeof(SerializeField))))
                        field.SetValue(objectToOverwrite, property.Value.Deserialize(field.FieldType, options));
                }
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}

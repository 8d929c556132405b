// Stand-in for the Unity engine's static services: Time, PlayerPrefs (kept in a file), Debug,
// Application, Input, Screen, GUI, Gizmos (draw nothing) and the Inspector attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Starts at the fixed Engine.Step and changes only when the host sets it, while Unity
        /// measures it from each frame.
        /// </summary>
        public static float deltaTime { get; internal set; } = Engine.Step;
        /// <summary>
        /// Read-only here and always equal to Engine.Step; in Unity fixedDeltaTime can also be set.
        /// </summary>
        public static float fixedDeltaTime => Engine.Step;
        public static float timeScale { get; set; } = 1;
    }

    /// <summary>
    /// Saved values with Unity's defaults (0, 0.0 and ""). They are kept in the file that the
    /// PLAYERPREFS_FILE environment variable names, or in the user's local data folder.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static bool dirty;

        static string FilePath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
                if (!string.IsNullOrEmpty(path)) return path;
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "RacingGame", "PlayerPrefs.txt");
            }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return values;
                foreach (var line in File.ReadAllLines(FilePath))
                {
                    var parts = line.Split('\t');
                    if (parts.Length != 3) continue;
                    var key = Uri.UnescapeDataString(parts[1]);
                    var text = Uri.UnescapeDataString(parts[2]);
                    switch (parts[0])
                    {
                        case "i": values[key] = int.Parse(text, CultureInfo.InvariantCulture); break;
                        case "f": values[key] = float.Parse(text, CultureInfo.InvariantCulture); break;
                        default: values[key] = text; break;
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;

        public static void SetInt(string key, int value) { Values[key] = value; dirty = true; }
        public static void SetFloat(string key, float value) { Values[key] = value; dirty = true; }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; dirty = true; }

        /// <summary>Forgets what is in memory, so the next read comes from the file.</summary>
        public static void Reload()
        {
            values = null;
            dirty = false;
        }

        public static void Save()
        {
            if (!dirty) return;
            dirty = false;
            var dir = Path.GetDirectoryName(FilePath);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            var lines = new List<string>();
            foreach (var pair in Values)
            {
                string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
                string text = Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                lines.Add(type + "\t" + Uri.EscapeDataString(pair.Key) + "\t" + Uri.EscapeDataString(text));
            }
            File.WriteAllLines(FilePath, lines);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Output.WriteLine("log: " + message);

        /// <summary>
        /// Goes through Log with the same "log: " prefix, so errors are not marked apart from other
        /// messages; Unity logs them at error level.
        /// </summary>
        public static void LogError(object message) => Log(message);
        /// <summary>
        /// Empty body: nothing is drawn, while Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Application
    {
        /// <summary>Prints the address and opens nothing.</summary>
        public static void OpenURL(string url)
        {
            Engine.OpenedUrls.Add(url);
            Engine.Output.WriteLine("open: " + url);
        }

        /// <summary>Ends the host's loop.</summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            Engine.QuitRequested = true;
        }
    }

    public static class Input
    {
        internal static bool mouseDown;

        /// <summary>The host presses the mouse for one frame when it clicks a button.</summary>
        public static void PressMouse() { mouseDown = true; }

        /// <summary>
        /// Buttons other than 0 always give false here; Unity also reports the right and middle
        /// buttons (1 and 2).
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public class GUIStyle
    {
        public int fontSize;
    }

    /// <summary>
    /// Label ignores the rectangle and the style and only records the text in Engine.GuiLabels,
    /// while Unity draws the text at that position with that style.
    /// </summary>
    public static class GUI
    {
        /// <summary>Draws into the frame's screen text.</summary>
        public static void Label(Rect position, string text, GUIStyle style) => Engine.GuiLabels.Add(text);
    }

    /// <summary>Editor drawing: nothing is drawn.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    /// <summary>
    /// Empty: Unity's AsyncOperation also reports isDone and progress, which callers here cannot
    /// read.
    /// </summary>
    public class AsyncOperation { }

    [AttributeUsage(AttributeTargets.Field)]
    class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute() { }
        /// <summary>
        /// The height is ignored, while Unity keeps it for the Inspector's spacing.
        /// </summary>
        public SpaceAttribute(float height) { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            var s = Engine.ActiveScene;
            return s == null ? new Scene { name = "", buildIndex = -1 } : new Scene { name = s.name, buildIndex = s.buildIndex };
        }

        /// <summary>The switch happens at the end of the frame.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.RequestScene(sceneName);
            return new AsyncOperation();
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            Engine.RequestScene(sceneBuildIndex);
            return new AsyncOperation();
        }
    }
}

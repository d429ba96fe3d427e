// Stand-in for the Unity engine (UnityEngine): Time, Input, Application, Resources, PlayerPrefs,
// Debug, Handheld and SystemInfo.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    /// <summary>Every frame lasts a fixed 1/60 s, so runs are repeatable.</summary>
    public static class Time
    {
        internal const float FrameTime = 1f / 60f;
        internal static double now;

        public static float deltaTime { get; private set; } = FrameTime;
        /// <summary>
        /// This is always equal to deltaTime here, whereas Unity smooths it over recent frames.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static float unscaledDeltaTime => FrameTime;
        public static float time => (float)now;
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void NextFrame()
        {
            frameCount++;
            deltaTime = FrameTime * timeScale;
            now += deltaTime;
        }

        internal static void Reset()
        {
            now = 0;
            frameCount = 0;
            timeScale = 1f;
            deltaTime = FrameTime;
        }
    }

    public enum KeyCode { Escape = 27, Home = 278 }

    /// <summary>Mouse button 0 and keys, set by the host; presses show as Down, the mouse's releases as Up, in the next frame.</summary>
    public static class Input
    {
        static bool mouseHeld, mousePressed, mouseReleased, mouseDown, mouseUp;
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }

        public static void SetMouse(bool pressed, Vector3 position)
        {
            mousePosition = position;
            if (pressed && !mouseHeld) mousePressed = true;
            if (!pressed && mouseHeld) mouseReleased = true;
            mouseHeld = pressed;
        }

        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key)) Input.pressed.Add(key);
            if (!pressed) held.Remove(key);
        }

        /// <summary>
        /// Only button 0 is tracked, so any other button number always gives false in these three
        /// methods, unlike Unity, which also reports the other mouse buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButton(int button) => button == 0 && (mouseHeld || mouseDown);
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        internal static void NextFrame()
        {
            mouseDown = mousePressed;
            mouseUp = mouseReleased;
            mousePressed = mouseReleased = false;
            down = new HashSet<KeyCode>(pressed);
            pressed.Clear();
        }

        internal static void Reset()
        {
            mouseHeld = mousePressed = mouseReleased = mouseDown = mouseUp = false;
            mousePosition = Vector3.zero;
            held.Clear(); pressed.Clear(); down.Clear();
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        /// <summary>Kept, no effect: frames are stepped by the host.</summary>
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>At the end of the frame: destroys the scene's objects and runs the scene's set-up.</summary>
        public static void LoadLevel(string name) => Runner.RequestLoad(name);
        public static AsyncOperation LoadLevelAsync(string name) => Runner.RequestLoad(name);

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Runner.Quit = true;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
        public override string ToString() => text;
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, TextAsset> texts = new Dictionary<string, TextAsset>();

        /// <summary>The asset the host registered at path, else the text file Resources/path.txt
        /// beside the program, else null.</summary>
        public static Object Load(string path)
        {
            if (Runner.resources.TryGetValue(path, out Object asset)) return asset;
            if (texts.TryGetValue(path, out TextAsset text)) return text;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (!File.Exists(file)) return null;
            return texts[path] = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
        }
    }

    /// <summary>Kept in a file (PLAYERPREFS_PATH, or PlayerPrefs.txt in the working directory), one
    /// "key TAB type TAB value" line each, with backslash escapes; written on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, (char type, string value)> data;

        static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
                return string.IsNullOrEmpty(path) ? "PlayerPrefs.txt" : path;
            }
        }

        static Dictionary<string, (char type, string value)> Data
        {
            get
            {
                if (data != null) return data;
                data = new Dictionary<string, (char, string)>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] parts = line.Split('\t');
                        if (parts.Length == 3 && parts[1].Length == 1) data[Unescape(parts[0])] = (parts[1][0], Unescape(parts[2]));
                    }
                return data;
            }
        }

        internal static void Reload() => data = null;

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }

        static void Set(string key, char type, string value)
        {
            Data[key] = (type, value);
            Save();
        }

        static string Get(string key, char type) => Data.TryGetValue(key, out var v) && v.type == type ? v.value : null;

        public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, 's', value ?? "");

        public static int GetInt(string key, int defaultValue = 0)
        {
            string v = Get(key, 'i');
            return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
        }

        public static string GetString(string key, string defaultValue = "") => Get(key, 's') ?? defaultValue;

        public static void Save()
        {
            var lines = new List<string>();
            foreach (var pair in Data) lines.Add(Escape(pair.Key) + "\t" + pair.Value.type + "\t" + Escape(pair.Value.value));
            string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(dir);
            File.WriteAllLines(FilePath, lines);
        }
    }

    /// <summary>Prints each message as a line on standard output.</summary>
    public static class Debug
    {
        static string Text(object message) => message == null ? "Null" : message.ToString();
        public static void Log(object message) => Console.WriteLine("Log: " + Text(message));
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + Text(message));
        public static void LogError(object message) => Console.WriteLine("Error: " + Text(message));

        /// <summary>The exception's type and message, then the first lines of its stack in the scripts.</summary>
        public static void LogException(Exception exception)
        {
            Console.WriteLine("Exception: " + exception.GetType().FullName + ": " + exception.Message);
            foreach (string line in (exception.StackTrace ?? "").Split('\n')
                .Where(l => l.Trim().Length > 0 && !l.Contains(" System.Reflection.") && !l.Contains(" UnityEngine.Runner.")).Take(3))
                Console.WriteLine(line.TrimEnd());
        }
    }

    public static class Handheld
    {
        /// <summary>
        /// This only prints a line on standard output, and nothing vibrates.
        /// </summary>
        public static void Vibrate() => Console.WriteLine("Handheld.Vibrate");
    }

    /// <summary>This machine's figures.</summary>
    public static class SystemInfo
    {
        /// <summary>There is no GPU here: a plain figure in MB, as a small phone reports.</summary>
        public static int graphicsMemorySize => 512;
        /// <summary>
        /// This is the memory the .NET garbage collector reports as available, in MB. Under a
        /// process or container memory limit that is the limit, not the machine's RAM that Unity
        /// reports.
        /// </summary>
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
        public static int processorCount => Environment.ProcessorCount;
    }
}

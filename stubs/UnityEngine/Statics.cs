// Stand-in for Unity 4's static services: Input, Time, Screen, Application, Debug, Resources, GUI
// and Event. Their state is set by Host (Host.cs) between frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Space = 32, A = 97, D = 100, S = 115, W = 119, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325 }
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static bool multiTouchEnabled;
        public static Vector3 mousePosition { get { return Host.MousePosition; } }
        public static Vector3 acceleration { get { return Host.Acceleration; } }
        public static int touchCount { get { return Host.Touches.Count; } }
        public static Touch[] touches { get { return Host.Touches.ToArray(); } }
        public static Touch GetTouch(int index) { return Host.Touches[index]; }

        public static bool GetMouseButton(int button) { return Host.heldButtons[button]; }
        public static bool GetMouseButtonDown(int button) { return Host.heldButtons[button] && !Host.previousButtons[button]; }
        public static bool GetMouseButtonUp(int button) { return !Host.heldButtons[button] && Host.previousButtons[button]; }

        static bool Held(KeyCode key, bool[] buttons, HashSet<KeyCode> keys)
        {
            return key >= KeyCode.Mouse0 && key <= KeyCode.Mouse2 ? buttons[key - KeyCode.Mouse0] : keys.Contains(key);
        }
        public static bool GetKey(KeyCode key) { return Held(key, Host.heldButtons, Host.heldKeys); }
        public static bool GetKeyDown(KeyCode key) { return GetKey(key) && !Held(key, Host.previousButtons, Host.previousKeys); }
        public static bool GetKeyUp(KeyCode key) { return !GetKey(key) && Held(key, Host.previousButtons, Host.previousKeys); }

        static KeyCode Button(string buttonName)
        {
            if (buttonName == "Jump") return KeyCode.Space;
            // Only "Jump" is mapped, to Space, and any other name throws here, while Unity looks
            // button names up in its Input Manager settings.
            throw new ArgumentException("Input Button " + buttonName + " is not setup.");
        }
        public static bool GetButtonDown(string buttonName) { return GetKeyDown(Button(buttonName)); }
        /// <summary>
        /// An axis that Host has not set gives 0 here, while Unity throws an ArgumentException for
        /// an axis name that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) { return Host.Axes.TryGetValue(axisName, out float v) ? v : 0; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get { return (float)Host.time; } }
        public static int frameCount { get { return Host.frameCount; } }
    }

    public static class Screen
    {
        public static int width { get { return Host.ScreenWidth; } }
        public static int height { get { return Host.ScreenHeight; } }
    }

    public static class Application
    {
        public static RuntimePlatform platform { get { return Host.Platform; } }
        public static string dataPath { get { return Host.DataPath; } }
        public static string persistentDataPath { get { return Host.PersistentDataPath; } }
        public static string loadedLevelName { get; internal set; }
        public static int loadedLevel { get; internal set; }

        /// <summary>Records the level; scenes themselves are not part of this stand-in.</summary>
        public static void LoadLevel(string name) { loadedLevelName = name; }
        public static void LoadLevel(int index) { loadedLevel = index; }

        /// <summary>Writes the screen image as PNG; a relative path lands in persistentDataPath on phones.</summary>
        public static void CaptureScreenshot(string filename)
        {
            if (!Path.IsPathRooted(filename))
                filename = Path.Combine(platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer
                    ? persistentDataPath : Directory.GetCurrentDirectory(), filename);
            File.WriteAllBytes(filename, Host.ScreenImage.EncodeToPNG());
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Write(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Host.Write("Warning: " + message); }
        public static void LogError(object message) { Host.Write("Error: " + message); }
        public static void DrawLine(Vector3 start, Vector3 end) { DrawLine(start, end, Color.white); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { Host.Lines.Add(new Host.Line { start = start, end = end, color = color }); }
        public static void DrawRay(Vector3 start, Vector3 dir) { DrawLine(start, start + dir); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { DrawLine(start, start + dir, color); }
    }

    public static class Resources
    {
        /// <summary>Loads an image from a Resources folder beside the program, by name without extension.</summary>
        public static Object Load(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            var texture = new Texture2D(2, 2) { name = Path.GetFileName(path) };
            return texture.LoadImage(File.ReadAllBytes(file)) ? texture : null;
        }
    }

    public class Event
    {
        public static Event current { get; } = new Event();
        /// <summary>The pointer in the current GUI space (GUI.matrix and open scroll views applied).</summary>
        public Vector2 mousePosition { get { return GUI.LocalMouse(out bool _); } }
    }

    /// <summary>Immediate-mode GUI: controls are checked against the pointer in the frame's OnGUI.</summary>
    public static class GUI
    {
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static Color color = Color.white;
        public static GUISkin skin;
        static readonly List<KeyValuePair<Rect, Vector2>> views = new List<KeyValuePair<Rect, Vector2>>();

        internal static void BeginOnGUI() { matrix = Matrix4x4.identity; color = Color.white; views.Clear(); }

        internal static Vector2 LocalMouse(out bool clipped)
        {
            Vector2 p = matrix.inverse.MultiplyPoint3x4(new Vector3(Host.MousePosition.x, Screen.height - Host.MousePosition.y, 0));
            clipped = false;
            foreach (var view in views)
            {
                if (!view.Key.Contains(p)) clipped = true;
                p = new Vector2(p.x - view.Key.x + view.Value.x, p.y - view.Key.y + view.Value.y);
            }
            return p;
        }
        static bool Over(Rect position) { Vector2 p = LocalMouse(out bool clipped); return !clipped && position.Contains(p); }
        /// <summary>
        /// A click counts on the frame the mouse button goes down, while Unity's GUI buttons and
        /// toggles report a click when the button is released.
        /// </summary>
        static bool Clicked(Rect position) { return Input.GetMouseButtonDown(0) && Over(position); }

        public static bool Button(Rect position, string text) { Host.Gui.Add(text); return Clicked(position); }
        public static bool Button(Rect position, Texture image) { return Clicked(position); }
        public static bool RepeatButton(Rect position, Texture image) { return Input.GetMouseButton(0) && Over(position); }
        public static bool RepeatButton(Rect position, string text) { return Input.GetMouseButton(0) && Over(position); }
        public static bool Toggle(Rect position, bool value, string text) { return Clicked(position) ? !value : value; }
        public static void Box(Rect position, string text) { Host.Gui.Add(text); }

        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
        {
            views.Add(new KeyValuePair<Rect, Vector2>(position, scrollPosition));
            // The scroll position comes back unchanged and viewRect is ignored, so dragging or the
            // wheel never scrolls the view here as it does in Unity.
            return scrollPosition;
        }
        public static void EndScrollView() { if (views.Count > 0) views.RemoveAt(views.Count - 1); }
    }
}

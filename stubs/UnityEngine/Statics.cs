// Stand-in for the game engine's static services and inspector attributes. The host sets input,
// the data path and reads the quit request; there is one fixed frame of 1/60 s.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        internal static float time;
        /// <summary>
        /// deltaTime is always timeScale/60, one fixed frame, whereas Unity scales the measured
        /// duration of the last frame.
        /// </summary>
        public static float deltaTime { get { return timeScale / 60f; } }
    }

    public enum KeyCode { None, Escape }

    public enum Space { World, Self }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> buttonsDown = new HashSet<string>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Vector3 mousePosition;

        // A button pressed this frame also reads as its axis at 1.
        public static float GetAxisRaw(string axisName)
        {
            float value;
            return buttonsDown.Contains(axisName) ? 1f : axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        /// <summary>
        /// Returns the raw value with no smoothing, unlike Unity, whose GetAxis eases keyboard axes
        /// toward their target.
        /// </summary>
        public static float GetAxis(string axisName) { return GetAxisRaw(axisName); }
        public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }

        public static bool anyKey
        {
            get
            {
                foreach (var v in axes.Values) if (v != 0f) return true;
                return buttonsDown.Count > 0 || keys.Count > 0;
            }
        }

        // Host hooks: an axis stays where it is set; a button or key lasts for the next frame.
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
        public static void PressButton(string buttonName) { buttonsDown.Add(buttonName); }
        public static void PressKey(KeyCode key) { keys.Add(key); }

        internal static void EndFrame()
        {
            buttonsDown.Clear();
            keys.Clear();
        }

        internal static void Clear()
        {
            EndFrame();
            axes.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // The maximum is exclusive.
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        static string dataPath = Path.Combine(Path.GetTempPath(), "rpg-save");
        public static bool quitRequested;

        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            set { dataPath = value; }
        }

        /// <summary>
        /// Only raises the flag for the host to read, while Unity's Quit closes the player.
        /// </summary>
        public static void Quit() { quitRequested = true; }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        // Prefabs the host registered, else text files under Resources beside the assemblies.
        public static Object Load(string path)
        {
            GameObject prefab;
            if (prefabs.TryGetValue(path, out prefab)) return prefab;
            foreach (var extension in new[] { ".xml", ".txt" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
                if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            return null;
        }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }

    public static class LayerMask
    {
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        public static int NameToLayer(string layerName) { return Array.IndexOf(layers, layerName); }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    /// <summary>
    /// These attributes drop their arguments, unlike Unity's, which keep them in public fields such
    /// as header, tooltip, min and max.
    /// </summary>
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class TextAreaAttribute : Attribute { public TextAreaAttribute(int minLines, int maxLines) { } }
    public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    public class ExecuteInEditMode : Attribute { }
}

// A plain stand-in for the Unity engine (namespace UnityEngine), not a rebuilt engine: the values,
// clock, input, saved settings, level loading, layers and immediate-mode GUI that the game's
// scripts call. Input and clicks are set by the start or a test; what is drawn or loaded is kept.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public static class Mathf
    {
        public const float Rad2Deg = 57.29578f;
        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
    }

    /// <summary>Only the scale that GUI layouts use.</summary>
    public struct Matrix4x4
    {
        internal Vector3 scale;
        public static Matrix4x4 Scale(Vector3 vector) => new Matrix4x4 { scale = vector };
    }

    /// <summary>Game time: the frame loop sets both, so runs repeat exactly.</summary>
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    public enum KeyCode
    {
        Escape = 27,
    }

    /// <summary>Axes and keys as the start or a test sets them; a key is down for one frame.</summary>
    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public static class Screen
    {
        public static int width = 1024;
        public static int height = 768;
    }

    /// <summary>Settings saved for this run only.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> saved = new Dictionary<string, object>();
        public static int GetInt(string key) => saved.TryGetValue(key, out var value) && value is int number ? number : 0;
        public static string GetString(string key) => saved.TryGetValue(key, out var value) && value is string text ? text : "";
        public static void SetInt(string key, int value) => saved[key] = value;
        public static void SetString(string key, string value) => saved[key] = value;
        public static void DeleteAll() => saved.Clear();
    }

    /// <summary>Loads no scene: keeps the name of the level asked for, and whether Quit was called.</summary>
    public static class Application
    {
        public static string loadedLevelName = "";
        public static bool quitCalled;
        public static void LoadLevel(string name) => loadedLevelName = name;
        public static void Quit() => quitCalled = true;
    }

    public struct LayerMask
    {
        int mask;
        static string[] layers;

        public static implicit operator int(LayerMask layerMask) => layerMask.mask;
        public static implicit operator LayerMask(int mask) => new LayerMask { mask = mask };

        /// <summary>The layer's index in the project's settings, ProjectSettings/TagManager.asset; -1 if none.</summary>
        public static int NameToLayer(string layerName)
        {
            layers ??= File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset"))
                .SkipWhile(line => line.Trim() != "layers:").Skip(1)
                .TakeWhile(line => line.TrimStart().StartsWith("-"))
                .Select(line => line.Trim().TrimStart('-').Trim()).ToArray();
            return Array.IndexOf(layers, layerName);
        }
    }

    /// <summary>Draws nothing: keeps what was drawn in the last frame, and answers a click set by the start or a test.</summary>
    public static class GUI
    {
        public static Matrix4x4 matrix = Matrix4x4.Scale(new Vector3(1, 1, 1));
        public static readonly List<string> drawn = new List<string>();
        public static Vector2? click;

        public static void Box(Rect position, string text) => drawn.Add("Box " + text);

        /// <summary>True when the click lands inside the rect once the matrix is applied.</summary>
        public static bool Button(Rect position, string text)
        {
            drawn.Add("Button " + text);
            var s = matrix.scale;
            return click.HasValue && new Rect(position.x * s.x, position.y * s.y, position.width * s.x, position.height * s.y).Contains(click.Value);
        }
    }

    public static class GUILayout
    {
        public static void Label(string text) => GUI.drawn.Add("Label " + text);
    }
}

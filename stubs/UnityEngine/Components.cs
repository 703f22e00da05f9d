// A plain stand-in for the Unity engine, not the engine itself: the components and services that the
// game's scripts call. Art and sound are blank placeholders; nothing is drawn and no sound is heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D { Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        internal Vector2? target;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        /// <summary>An impulse on a body of mass 1 adds to its velocity.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force;

        /// <summary>Moves the body there at the next physics step.</summary>
        public void MovePosition(Vector2 position) => target = position;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        internal Collision2D(Transform other) => transform = other;

        public Transform transform { get; }
    }

    /// <summary>Draws nothing; its sprite is a blank 1 x 1 unit square scaled with the transform.</summary>
    public class SpriteRenderer : Component
    {
        public Color color = Color.white;

        public Bounds bounds
        {
            get
            {
                var s = transform.lossyScale;
                return new Bounds { extents = new Vector3(Math.Abs(s.x) / 2, Math.Abs(s.y) / 2, Math.Abs(s.z) / 2) };
            }
        }
    }

    public class Animator : Component
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public void SetFloat(string name, float value) => parameters[name] = value;
    }

    public class Canvas : Behaviour { }

    /// <summary>Orthographic, around the camera's position, on a screen of Screen.width x Screen.height.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            float h = orthographicSize, w = h * Screen.width / Screen.height;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * w, c.y + (p.y / Screen.height * 2 - 1) * h, c.z + p.z);
        }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    /// <summary>There is no sound device: Play records the source in Engine.played.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;

        public void Play() => Engine.played.Add(this);
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        /// <summary>The frame's time times timeScale.</summary>
        public static float deltaTime;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
    }

    public enum KeyCode { A, D, W, S, E, Q, Escape, Mouse0 }

    /// <summary>Keys as the host holds, releases and presses them through Engine.</summary>
    public static class Input
    {
        public static float GetAxisRaw(string axisName) => axisName == "Horizontal"
            ? Held(KeyCode.D) - Held(KeyCode.A)
            : Held(KeyCode.W) - Held(KeyCode.S);

        public static bool GetKeyDown(KeyCode key) => Engine.down.Contains(key);

        public static bool GetMouseButton(int button) => Engine.held.Contains(KeyCode.Mouse0 + button);

        static float Held(KeyCode key) => Engine.held.Contains(key) ? 1 : 0;
    }

    public static class Screen
    {
        public static int width => 1600;
        public static int height => 900;
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public static class Application
    {
        /// <summary>Ends the host's loop.</summary>
        public static void Quit() => Engine.quit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Kept while the program runs.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;

        public static void SetInt(string key, int value) => values[key] = value;

        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;

        public static void SetFloat(string key, float value) => values[key] = value;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public int fontSize;
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
        public Sprite sprite;
    }

    public class Slider : Behaviour
    {
        float current;

        /// <summary>What the slider calls when it is moved; the scene wires it, as the editor does.</summary>
        public Action<float> onValueChanged;

        public float value
        {
            get => current;
            set
            {
                if (current == value) return;
                current = value;
                onValueChanged?.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame the scene goes and the host's builder for the name builds the next.</summary>
        public static void LoadScene(string sceneName) => Engine.next = sceneName;
    }
}

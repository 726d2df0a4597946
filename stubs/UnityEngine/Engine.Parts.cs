// Stand-in for the rest of the Unity engine that the scripts call (rendering, camera, animation, audio,
// input, time, saved prefs, application, debug): plain state; what the engine would show or play is printed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Animator : Behaviour
    {
        readonly HashSet<string> triggers = new HashSet<string>();

        public void SetTrigger(string name)
        {
            // Only the first call per name on this Animator prints anything; later calls do
            // nothing, unlike Unity, where a consumed trigger can be set again.
            if (triggers.Add(name)) Console.WriteLine("trigger " + name);
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Only sets isPlaying and prints; it never turns false again, unlike Unity, where it does
        /// when a clip that does not loop ends.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("play " + clip?.name);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class HideInInspector : Attribute { }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime => 0.02f;
        /// <summary>
        /// A fixed 0.02 per frame scaled by timeScale, unlike Unity, where deltaTime is the
        /// measured frame time.
        /// </summary>
        public static float deltaTime => 0.02f * timeScale;
    }

    public enum KeyCode { UpArrow, DownArrow, Return }

    /// <summary>Buttons and axes that the host holds (Engine.Hold); a button is down on its first held frame.</summary>
    public static class Input
    {
        internal static Dictionary<string, float> held = new Dictionary<string, float>();
        internal static HashSet<string> last = new HashSet<string>();

        public static bool GetButton(string name) => held.ContainsKey(name);
        public static bool GetButtonDown(string name) => GetButton(name) && !last.Contains(name);
        public static float GetAxis(string name) => held.TryGetValue(name, out var v) ? v : 0;
        public static float GetAxisRaw(string name) => GetAxis(name);
        public static bool GetKeyDown(KeyCode key) => GetButtonDown(key.ToString());
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => values.TryGetValue(key, out var v) ? v : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        /// <summary>
        /// Empty: prefs live only in memory, unlike Unity, which writes them to storage.
        /// </summary>
        public static void Save() { }
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    public static class Application
    {
        public static int targetFrameRate;

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Engine.quit = true;
        }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("warning: " + message);
        public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1;
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
        public Color color = Color.white;
    }

    public class Text : Behaviour
    {
        public int fontSize;
        public Color color;
    }

    public class Outline : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    /// <summary>A load happens at the end of the frame (Engine.Frame).</summary>
    public static class SceneManager
    {
        public static void LoadScene(int buildIndex) => Engine.pending = buildIndex;
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.scene };
    }
}

namespace UnityEngine.AI
{
    /// <summary>The frame loop moves its object straight toward destination by speed x deltaTime.</summary>
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination;
        public float speed;
    }
}

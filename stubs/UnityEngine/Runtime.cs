// Stand-in for Unity's runtime services and plain components: Time, Input, Debug, Application,
// the attributes the scripts carry, and the assets and components whose values the scripts set
// (Renderer, Material, Animator, LineRenderer, ParticleSystem, audio). Nothing is rendered or
// played: each keeps its values for the scripts and the host to read.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time => (float)(Host.inFixedStep ? Host.fixedTime : Host.time);

        // Inside FixedUpdate this is the fixed step, as in Unity.
        public static float deltaTime => Host.inFixedStep ? Host.fixedDeltaTime : Host.FrameSeconds * Host.timeScale;

        public static float timeScale
        {
            get { return Host.timeScale; }
            set { Host.timeScale = Math.Max(0f, value); }
        }

        public static float fixedDeltaTime
        {
            get { return Host.fixedDeltaTime; }
            set { Host.fixedDeltaTime = value; }
        }
    }

    public enum KeyCode
    {
        None,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Space, Escape, Return, UpArrow, DownArrow, RightArrow, LeftArrow
    }

    public static class Input
    {
        public static Vector3 mousePosition => Host.mousePosition;

        public static bool GetKey(KeyCode key) => Host.held.Contains(key) || Host.pressed.Contains(key);

        // A name such as "w" or "space".
        public static bool GetKey(string name) => GetKey((KeyCode)Enum.Parse(typeof(KeyCode), name, true));

        public static bool GetKeyDown(KeyCode key) => Host.pressed.Contains(key);

        public static bool GetMouseButtonDown(int button) => Host.clicked.Contains(button);

        public static float GetAxis(string axisName) => Host.axes.TryGetValue(axisName, out float v) ? v : 0f;
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard output; Unity sends it to its own log and console instead.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        public static event Action quitting;

        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        // OnApplicationQuit to every behaviour, then quitting; the host's run loop ends.
        public static void Quit()
        {
            foreach (MonoBehaviour b in Host.Behaviours())
            {
                Messages.Send(b, "OnApplicationQuit");
            }
            quitting?.Invoke();
            Host.QuitRequested = true;
        }

        internal static void Clear() => quitting = null;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public abstract class PropertyAttribute : Attribute
    {
    }

    public sealed class HeaderAttribute : PropertyAttribute
    {
        /// <summary>
        /// The text is dropped here, while Unity keeps it in the attribute's header field.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }

    public sealed class TooltipAttribute : PropertyAttribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public sealed class CreateAssetMenuAttribute : Attribute
    {
    }

    public class Texture2D : Object
    {
    }

    public class Gradient
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
    }

    public static class Shader
    {
        private static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id))
            {
                // IDs count up from 1 by first request, unlike Unity's; a name keeps its ID for
                // the run.
                id = ids.Count + 1;
                ids[name] = id;
            }
            return id;
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<int, float> floats = new Dictionary<int, float>();

        public Material(string name)
        {
            this.name = name;
        }

        public void SetFloat(string name, float value) => SetFloat(Shader.PropertyToID(name), value);

        public void SetFloat(int nameID, float value) => floats[nameID] = value;

        public float GetFloat(string name) => GetFloat(Shader.PropertyToID(name));

        /// <summary>
        /// A float that was never set reads 0 here, while Unity gives the value the material's
        /// shader holds for it.
        /// </summary>
        public float GetFloat(int nameID) => floats.TryGetValue(nameID, out float v) ? v : 0f;
    }

    public class Renderer : Component
    {
        private Material[] shared = new Material[0];

        public Material material
        {
            // Gives back the assigned material itself, where Unity's getter makes and keeps a copy
            // for this renderer.
            get { return shared.Length > 0 ? shared[0] : null; }
            set { shared = new[] { value }; }
        }

        // A copy of the array, as in Unity: changes take effect when it is set back.
        public Material[] materials
        {
            get { return (Material[])shared.Clone(); }
            set { shared = (Material[])value.Clone(); }
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] points = new Vector3[0];

        public int positionCount => points.Length;

        public void SetPositions(Vector3[] positions) => points = (Vector3[])positions.Clone();

        public Vector3 GetPosition(int index) => points[index];
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
    }

    // Keeps its parameters; a trigger reads back through GetBool while it is set, as in Unity.
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> values = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => values[name] = value;

        public bool GetBool(string name) => values.TryGetValue(name, out bool v) && v;

        public void SetTrigger(string name) => values[name] = true;

        public void ResetTrigger(string name) => values[name] = false;
    }
}

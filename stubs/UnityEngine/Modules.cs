// Stand-in for Unity's UI, EventSystems, SceneManagement, Events, Video, Playables and
// UIElements modules: the values the scripts set and read, nothing drawn or played. The host
// calls OnPointerClick as the event system would, and a button's method as its onClick would.
using System;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public struct ColorBlock
    {
        public Color normalColor;
        public Color pressedColor;
        public Color selectedColor;
    }

    public class Button : Behaviour
    {
        public ColorBlock colors;
    }

    public class Slider : Behaviour
    {
        private float current;

        // Kept within 0..1, the slider's range.
        public float value
        {
            get { return current; }
            set { current = Mathf.Clamp01(value); }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem)
        {
        }
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    using UnityEngine.Events;

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        private static string active = "";

        // Raised after a load, where the host builds the scene's objects.
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => new Scene { name = active };

        // At the end of the frame: every object not kept by DontDestroyOnLoad goes.
        public static void LoadScene(string sceneName) => Host.RequestScene(sceneName);

        internal static void Loaded(string name)
        {
            active = name;
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        }

        internal static void Clear()
        {
            active = "";
            sceneLoaded = null;
        }
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
    }
}

namespace UnityEngine.Playables
{
    public enum PlayState
    {
        Paused,
        Playing
    }

    // A timeline that starts playing; Pause and Resume set its state.
    public class PlayableDirector : Behaviour
    {
        public PlayState state { get; private set; } = PlayState.Playing;

        public void Pause() => state = PlayState.Paused;

        public void Resume() => state = PlayState.Playing;
    }
}

namespace UnityEngine.UIElements
{
    // The scripts name this namespace but use none of its types.
    internal static class Module
    {
    }
}

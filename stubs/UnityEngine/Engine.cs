// Stand-in for the Unity engine's time, input, application, assets, attributes and animator: only
// the members the game's scripts call.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        // The frame's time times timeScale, set by Host.Frame.
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode
    {
        E,
        R,
        UpArrow
    }

    public static class Input
    {
        // True during the frame after Host.Press.
        public static bool GetKeyDown(KeyCode key) => Host.keys.Contains(key);
    }

    public static class Application
    {
        public static void Quit() => Host.QuitCalled = true;
    }

    // A running coroutine, as StartCoroutine returns it for StopCoroutine.
    public class Coroutine
    {
        internal Coroutine()
        {
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class HeaderAttribute : System.Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class RangeAttribute : System.Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public class Texture : Object { }

    public class RenderTexture : Texture { }

    public class Animator : Behaviour
    {
        // Every trigger set, in order, for the host to read.
        public readonly List<string> triggers = new List<string>();
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetTrigger(string name) => triggers.Add(name);

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }
}

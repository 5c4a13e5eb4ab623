// Plain stand-in for Unity's cameras, lights, particles, audio, animator, renderers, sprites and
// UI (UnityEngine.UI): they hold the state that the scripts set and read. Nothing is drawn or
// heard. Not Unity's code.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public int targetDisplay;
        public Rect rect = new Rect(0, 0, 1, 1);

        /// <summary>The enabled camera of the scene that is tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }
    }

    public class Light : Behaviour { }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public bool isPlaying;
        /// <summary>
        /// Once Play is called, isPlaying stays true in this stub; in Unity it turns false again
        /// when the clip finishes.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetInteger(string name, int value) { integers[name] = value; }
        public int GetInteger(string name) { return integers.GetValueOrDefault(name); }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.GetValueOrDefault(name); }
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
    }

    public class Sprite : Object
    {
        public string name;
    }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    /// <summary>The alpha that a graphic shows, moving linearly over a fade.</summary>
    public class CanvasRenderer
    {
        float from = 1, to = 1, start, duration;

        internal void Fade(float alpha, float seconds)
        {
            from = GetAlpha();
            to = alpha;
            start = Time.time;
            duration = seconds;
        }

        public float GetAlpha() { return duration <= 0 ? to : Mathf.Lerp(from, to, (Time.time - start) / duration); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public CanvasRenderer canvasRenderer = new CanvasRenderer();
        /// <summary>
        /// ignoreTimeScale is ignored here, so the fade always follows Time.time; in Unity, true
        /// makes the fade run on unscaled time.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { canvasRenderer.Fade(alpha, duration); }
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
        public FontStyle fontStyle;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }
}

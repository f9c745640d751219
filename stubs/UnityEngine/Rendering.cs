// Stand-in for the engine's renderers, UI, particles, animation, materials and sound: held values,
// no drawing. A sound is a line "sound: <clip>" printed when its AudioSource awakes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A blank placeholder: only its name.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        bool isEnabled = true;
        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
    }

    public class ParticleSystem : Component
    {
        Color start = Color.white;
        public bool isPlaying = true;

        public MainModule main { get { return new MainModule(this); } }
        public void Stop() { isPlaying = false; }

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public Color startColor { get { return system.start; } set { system.start = value; } }
        }
    }

    public class Animator : Behaviour
    {
        public string lastTrigger;
        public void SetTrigger(string name) { lastTrigger = name; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        readonly HashSet<string> keywords = new HashSet<string>();
        public int renderQueue { get; set; }

        public void SetFloat(string name, float value) { values[name] = value; }
        public void SetInt(string name, int value) { values[name] = value; }
        public float GetFloat(string name) { return values.TryGetValue(name, out float v) ? v : 0f; }
        public int GetInt(string name) { return (int)GetFloat(name); }
        public void EnableKeyword(string keyword) { keywords.Add(keyword); }
        public void DisableKeyword(string keyword) { keywords.Remove(keyword); }
        public bool IsKeywordEnabled(string keyword) { return keywords.Contains(keyword); }
    }

    public static class Shader
    {
        public static void WarmupAllShaders() { }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        internal override void OnEngineAwake()
        {
            Console.WriteLine("sound: " + (clip == null ? "(none)" : clip.name));
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum BlendMode
    {
        Zero,
        One,
        SrcAlpha,
        OneMinusSrcAlpha,
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}

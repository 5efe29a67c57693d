// Stand-in for the Unity engine (not Unity): audio without sound, cameras, lights, materials and
// render settings that only keep their values, and Gizmos that keep a list of what was drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop is called, even for a clip that does not loop, unlike
        /// Unity, where it turns false once such a clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1;
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera tagged "MainCamera".</summary>
        public static Camera main => (Camera)Host.components.FirstOrDefault(c => c is Camera cam && cam.live && c.CompareTag("MainCamera"));
    }

    public enum LightShadows
    {
        None,
        Hard,
        Soft
    }

    public class Light : Behaviour
    {
        public LightShadows shadows;
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : default;
    }

    public class MeshRenderer : Component
    {
        public Material sharedMaterial;
    }

    public class Cubemap : Object
    {
    }

    public class Sprite : Object
    {
    }

    public static class RenderSettings
    {
        public static Rendering.DefaultReflectionMode defaultReflectionMode { get; set; }
        public static Cubemap customReflection { get; set; }
    }

    public static class QualitySettings
    {
        static int level;

        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
        public static int GetQualityLevel() => level;
    }

    public enum ScreenOrientation
    {
        LandscapeLeft = 3
    }

    /// <summary>What the editor's scene view would show: each shape drawn, in order.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static readonly List<(Color color, string shape, Vector3[] points, float radius)> drawn = new List<(Color, string, Vector3[], float)>();

        public static void DrawWireSphere(Vector3 center, float radius) => drawn.Add((color, "WireSphere", new[] { center }, radius));
        public static void DrawLine(Vector3 from, Vector3 to) => drawn.Add((color, "Line", new[] { from, to }, 0));
    }
}

namespace UnityEngine.Rendering
{
    public enum DefaultReflectionMode
    {
        Skybox,
        Custom
    }
}

namespace UnityEngine.Advertisements
{
    /// <summary>Only imported by the scripts; this keeps the namespace.</summary>
    public static class Advertisement
    {
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        UnityAction listeners;

        public void AddListener(UnityAction call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }

    public class UnityEvent<T0>
    {
        UnityAction<T0> listeners;

        public void AddListener(UnityAction<T0> call) => listeners += call;
        public void Invoke(T0 arg0) => listeners?.Invoke(arg0);
    }
}

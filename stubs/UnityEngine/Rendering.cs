// Stand-in for the engine (Unity): cameras, lights, materials, textures, sprites, gizmos and animators. Nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera of an active object tagged "MainCamera".</summary>
        public static Camera main => Scene.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }

    public class Light : Behaviour { }

    public class Shader : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        public Shader shader { get; set; }
        public Material(Shader shader) { this.shader = shader; }
        public void CopyPropertiesFromMaterial(Material m) { foreach (var kv in m.properties) properties[kv.Key] = kv.Value; }
        /// <summary>A property exists once it is set.</summary>
        public bool HasProperty(string name) => properties.ContainsKey(name);
        public void SetTexture(string name, Texture value) => properties[name] = value;
        public void SetFloat(string name, float value) => properties[name] = value;
        public Texture GetTexture(string name) => properties.TryGetValue(name, out var v) ? v as Texture : null;
        public float GetFloat(string name) => properties.TryGetValue(name, out var v) && v is float f ? f : 0f;
    }

    public class Texture : Object
    {
        internal int width { get; set; }
        internal int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; set; }
        public Texture2D associatedAlphaSplitTexture { get; set; }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    /// <summary>Keeps the triggers and parameters it is given.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        /// <summary>The triggers set, in order.</summary>
        internal readonly List<string> triggers = new List<string>();
        /// <summary>
        /// Triggers only accumulate here. In Unity a trigger stays set until a transition consumes
        /// it.
        /// </summary>
        public void SetTrigger(string name) => triggers.Add(name);
        public bool GetBool(string name) => bools.TryGetValue(name, out var b) && b;
        public void SetBool(string name, bool value) => bools[name] = value;
    }
}

// Stand-in for the Unity engine's rendering and sound: what the game sets is recorded, nothing is
// drawn or played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Color backgroundColor;

        // The enabled camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled)
                    {
                        return cam;
                    }
                }
                return null;
            }
        }
    }

    public class Renderer : Component
    {
        private Material ownMaterial;

        public bool enabled = true;

        // The renderer's own instance, made on first use.
        public Material material
        {
            // The first read makes an empty Material, so every colour reads white until it is set.
            // Unity instead copies the renderer's shared material.
            get { return this.ownMaterial ?? (this.ownMaterial = new Material()); }
            set { this.ownMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Vector2 mainTextureOffset;

        public Color color
        {
            get { return this.GetColor("_Color"); }
            set { this.SetColor("_Color", value); }
        }

        public Color GetColor(string name)
        {
            Color c;
            return this.colors.TryGetValue(name, out c) ? c : Color.white;
        }

        public void SetColor(string name, Color value)
        {
            this.colors[name] = value;
        }
    }

    public static class Shader
    {
        internal static readonly Dictionary<string, object> globals = new Dictionary<string, object>();

        public static void SetGlobalColor(string name, Color value)
        {
            globals[name] = value;
        }

        public static void SetGlobalFloat(string name, float value)
        {
            globals[name] = value;
        }

        public static Color GetGlobalColor(string name)
        {
            object v;
            return globals.TryGetValue(name, out v) ? (Color)v : default(Color);
        }

        public static float GetGlobalFloat(string name)
        {
            object v;
            return globals.TryGetValue(name, out v) ? (float)v : 0f;
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        // What was drawn: centre, radius and colour of each sphere.
        public static readonly List<(Vector3 center, float radius, Color color)> Drawn = new List<(Vector3, float, Color)>();

        public static void DrawSphere(Vector3 center, float radius)
        {
            Drawn.Add((center, radius, color));
        }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class ParticleSystem : Component
    {
        private bool emitting = true;

        public bool isEmitting
        {
            get { return this.emitting; }
        }

        public EmissionModule emission
        {
            get { return new EmissionModule(this); }
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system)
            {
                this.system = system;
            }

            public bool enabled
            {
                get { return this.system.emitting; }
                set { this.system.emitting = value; }
            }
        }
    }

    public class Animator : Behaviour
    {
        // Every trigger set, in order.
        public readonly List<string> Triggers = new List<string>();

        public void SetTrigger(string name)
        {
            this.Triggers.Add(name);
        }
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioSource : Behaviour
    {
        // Every clip played with PlayOneShot, in order.
        public readonly List<AudioClip> OneShots = new List<AudioClip>();

        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Stop is called, even with no clip. In Unity it turns
            // false when the clip ends, and Play without a clip leaves it false.
            this.isPlaying = true;
        }

        public void Stop()
        {
            this.isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            this.OneShots.Add(clip);
        }
    }
}

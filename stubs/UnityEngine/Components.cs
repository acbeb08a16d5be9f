// Stand-in for the Unity engine's built-in components and assets (Camera, Light, Projector,
// colliders, Rigidbody, renderers, Material, Texture, Sprite, TextAsset, AudioClip, AudioSource):
// plain data written from what the scripts call, not Unity's code. Nothing is drawn or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unity's Camera.main returns only an enabled camera tagged MainCamera. Here the tag is
    /// ignored, and any camera FindObjectOfType finds is returned.
    /// </summary>
    public class Camera : Behaviour
    {
        /// <summary>The first active camera of the scene.</summary>
        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Projector : Behaviour { }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public struct WheelFrictionCurve
    {
        public float stiffness { get; set; }
    }

    public class WheelCollider : Collider
    {
        public WheelFrictionCurve forwardFriction { get; set; } = new WheelFrictionCurve { stiffness = 1 };
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// The velocity is only stored. Nothing moves the body, unlike Unity's physics.
        /// </summary>
        public Vector3 velocity { get; set; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material[] sharedMaterials { get; set; } = new Material[0];

        /// <summary>The first material, made this renderer's own copy on first use.</summary>
        public Material material
        {
            get
            {
                if (sharedMaterials.Length == 0) sharedMaterials = new[] { new Material() };
                if (!ownMaterial)
                {
                    // The copy keeps the shared material's name, where Unity's instance adds "
                    // (Instance)" to it.
                    sharedMaterials[0] = new Material(sharedMaterials[0]);
                    ownMaterial = true;
                }
                return sharedMaterials[0];
            }
        }

        bool ownMaterial;
    }

    public class MeshRenderer : Renderer { }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Sprite : Object
    {
        public Texture texture;
        /// <summary>
        /// The rect always covers the whole texture, where a Unity sprite may cover only part of
        /// its texture.
        /// </summary>
        public Rect rect { get { return new Rect(0, 0, texture.width, texture.height); } }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Color color { get; set; } = Color.white;

        public Material() { name = "Material"; }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            foreach (KeyValuePair<string, Texture> t in source.textures) textures[t.Key] = t.Value;
        }

        public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
        public Texture GetTexture(string propertyName) { return textures.TryGetValue(propertyName, out Texture t) ? t : null; }

        public override string ToString()
        {
            return name + " (" + string.Join(", ", textures.Select(t => t.Key + ": " + (t.Value == null ? "none" : t.Value.name))) + ")";
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    /// <summary>Plays for its clip's length in real time; a source with no clip ends on the next frame.</summary>
    public class AudioSource : Behaviour
    {
        static readonly List<AudioSource> playing = new List<AudioSource>();

        public AudioClip clip;
        public bool loop { get; set; }
        public float volume { get; set; } = 1;
        public bool isPlaying { get; private set; }
        float playedTime;

        public void Play()
        {
            playedTime = 0;
            isPlaying = true;
            if (!playing.Contains(this)) playing.Add(this);
        }

        public void Stop()
        {
            isPlaying = false;
            playing.Remove(this);
        }

        internal static void Tick(float seconds)
        {
            foreach (AudioSource s in playing.ToArray())
            {
                s.playedTime += seconds;
                if (s.destroyed || (!s.loop && s.playedTime >= (s.clip == null ? 0 : s.clip.length))) s.Stop();
            }
        }
    }
}

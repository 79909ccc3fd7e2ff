// Stand-in for the Unity engine's built-in components and assets. Sounds print a line when they
// play; animators keep the trigger last set; colliders are axis-aligned boxes for Engine's triggers.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }
    public class Font : Object { }
    public class Sprite : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        public readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public void SetTextureOffset(string propertyName, Vector2 offset) => offsets[propertyName] = offset;
        /// <summary>
        /// Unity's copy gets an Instance suffix on its name and keeps every property, while this
        /// one keeps the name and colour and drops the texture offsets.
        /// </summary>
        internal Material Copy() => new Material { name = name, color = color };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Engine.Print($"[sound] {(clip != null ? clip.name : gameObject.name)} volume {volume:0.##} pitch {pitch:0.##}");
        }

        /// <summary>
        /// isPlaying stays true until Stop, because no clip ever ends here; in Unity it turns false
        /// once the clip finishes.
        /// </summary>
        public void Stop() => isPlaying = false;
    }

    public struct AnimatorStateInfo
    {
        public int fullPathHash;
    }

    public class Animator : Behaviour
    {
        /// <summary>The trigger set last, or the state played last.</summary>
        public string State = "";
        public void SetTrigger(string name) => State = name;
        public void Play(int stateNameHash, int layer, float normalizedTime) => State = "#" + stateNameHash;
        /// <summary>
        /// fullPathHash is the .NET string hash of State, not an Animator.StringToHash value, so it
        /// does not equal the hash given to Play.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { fullPathHash = State.GetHashCode() };
    }

    public enum RigidbodyConstraints { None = 0, FreezeRotation = 112 }

    /// <summary>Keeps what is set on it; nothing here moves the body.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity, torque;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;
        public void AddTorque(float x, float y, float z) => torque += new Vector3(x, y, z);
    }

    public class Collider : Component
    {
        public bool enabled = true;
        internal virtual Vector3 HalfSize => Vector3.zero;
        internal Vector3 Min => transform.position - HalfSize;
        internal Vector3 Max => transform.position + HalfSize;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        /// <summary>
        /// The box ignores the transform's scale and rotation, which Unity applies to collider
        /// bounds.
        /// </summary>
        internal override Vector3 HalfSize => new Vector3(radius, radius, radius);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 HalfSize => size / 2f;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Renderer : Component
    {
        public Material sharedMaterial = new Material();
        bool ownMaterial;

        /// <summary>As in Unity, the first read gives this renderer its own copy of the shared material.</summary>
        public Material material
        {
            get
            {
                if (!ownMaterial) { sharedMaterial = sharedMaterial.Copy(); ownMaterial = true; }
                return sharedMaterial;
            }
            set { sharedMaterial = value; ownMaterial = true; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
        public Font font;
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        /// <summary>Whether particles show: Play starts them, Clear removes them.</summary>
        public bool isPlaying { get; private set; }
        internal float rate;

        public EmissionModule emission => new EmissionModule { system = this };
        public void Play() => isPlaying = true;
        /// <summary>
        /// In Unity, Clear removes the particles but leaves the system playing; here it also turns
        /// isPlaying off.
        /// </summary>
        public void Clear() => isPlaying = false;

        public struct EmissionModule
        {
            internal ParticleSystem system;
            public MinMaxCurve rateOverTime
            {
                get => system.rate;
                set => system.rate = value.constant;
            }
        }

        public struct MinMaxCurve
        {
            public float constant;
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve { constant = constant };
        }
    }
}

// Stand-in for Unity's built-in components (renderers, colliders, controller, rigidbody, animation,
// audio, camera, light, particles): they hold their values and do nothing else.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        Material[] m_Materials;

        /// <summary>
        /// Returns the shared material itself, creating one if none is set. Unity hands out a
        /// per-renderer copy on first access, so edits here reach every user of the shared
        /// material.
        /// </summary>
        public Material material
        {
            get
            {
                if (sharedMaterial == null)
                    sharedMaterial = new Material((Shader)null);
                return sharedMaterial;
            }
            set { sharedMaterial = value; }
        }

        public Material[] materials
        {
            get { return m_Materials ?? (m_Materials = new Material[] { material }); }
            set { m_Materials = value; sharedMaterial = value != null && value.Length > 0 ? value[0] : null; }
        }

        public Material[] sharedMaterials
        {
            get { return materials; }
            set { materials = value; }
        }

        /// <summary>
        /// Always a zero-size box at the object's position, not bounds computed from the mesh as in
        /// Unity.
        /// </summary>
        public Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;

        public Mesh mesh
        {
            get { return sharedMesh; }
            set { sharedMesh = value; }
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        /// <summary>
        /// Always a zero-size box at the object's position; Unity derives collider bounds from its
        /// shape.
        /// </summary>
        public Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
    }

    // No geometry: the only ground is the world plane y = 0.
    public class CharacterController : Collider
    {
        public float height = 2f;
        public Vector3 center;
        bool m_Grounded;

        public bool isGrounded
        {
            get { return m_Grounded; }
        }

        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            m_Grounded = motion.y <= 0f && p.y <= 0f;
            if (m_Grounded)
                p.y = 0f;
            transform.position = p;
            return m_Grounded ? CollisionFlags.Below : CollisionFlags.None;
        }
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// Ignored: no physics runs, so the body never moves. In Unity the force accelerates the
        /// rigidbody.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
        }
    }

    public sealed class Collision
    {
        public Collider collider;

        public Transform transform
        {
            get { return collider != null ? collider.transform : null; }
        }
    }

    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float speed = 1f;
        public bool enabled;
        public int layer;
        public WrapMode wrapMode;
        internal float startedAt = -1f;

        public float length
        {
            get { return clip != null ? clip.length : 0f; }
        }
    }

    public class Animation : Behaviour, IEnumerable<AnimationState>
    {
        readonly List<AnimationState> m_States = new List<AnimationState>();

        public AnimationClip clip;
        public WrapMode wrapMode;

        /// <summary>
        /// An unknown name creates and stores an empty state with no clip, where Unity returns
        /// null. Play and IsPlaying therefore accept any name.
        /// </summary>
        public AnimationState this[string name]
        {
            get
            {
                foreach (AnimationState s in m_States)
                    if (s.name == name)
                        return s;
                AnimationState state = new AnimationState();
                state.name = name;
                m_States.Add(state);
                return state;
            }
        }

        // A state plays until its clip's length has passed (placeholder clips are empty), or for ever when it loops.
        static bool Playing(AnimationState s)
        {
            if (s.startedAt < 0f)
                return false;
            if (s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong)
                return true;
            return Time.time < s.startedAt + s.length / (s.speed == 0f ? 1f : System.Math.Abs(s.speed));
        }

        public bool IsPlaying(string name)
        {
            foreach (AnimationState s in m_States)
                if (s.name == name)
                    return Playing(s);
            return false;
        }

        public bool Play()
        {
            return clip != null && Play(clip.name);
        }

        public bool Play(string animation)
        {
            Stop();
            AnimationState s = this[animation];
            s.enabled = true;
            s.startedAt = Time.time;
            return true;
        }

        /// <summary>
        /// Switches at once and ignores fadeLength; Unity blends between the animations over that
        /// time.
        /// </summary>
        public void CrossFade(string animation, float fadeLength = 0.3f)
        {
            Play(animation);
        }

        public void Stop()
        {
            foreach (AnimationState s in m_States)
            {
                s.enabled = false;
                s.startedAt = -1f;
            }
        }

        public AnimationClip GetClip(string name)
        {
            foreach (AnimationState s in m_States)
                if (s.name == name)
                    return s.clip;
            return null;
        }

        public IEnumerator<AnimationState> GetEnumerator()
        {
            return m_States.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_States.GetEnumerator();
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        float m_StartedAt = -1f;

        // nothing is heard: a clip plays for its length (placeholder clips are empty), or until stopped when it loops
        public bool isPlaying
        {
            get { return m_StartedAt >= 0f && clip != null && (loop || Time.time < m_StartedAt + clip.length); }
        }

        public void Play()
        {
            m_StartedAt = Time.time;
        }

        public void Stop()
        {
            m_StartedAt = -1f;
        }

        public void Pause()
        {
            m_StartedAt = -1f;
        }

        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1f;
    }

    public class Skybox : Behaviour
    {
        public Material material;
    }

    public class ParticleSystem : Component
    {
    }
}

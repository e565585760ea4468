// Stand-in for the Unity engine, which is not on this machine: animation, sound, lights, cameras,
// materials, the navigation agent and the UI. No rendering, no real audio, no navigation mesh:
// each keeps what is set, and sounds and animations played are listed in Engine.heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public string state = "";
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        /// <summary>
        /// This stub only sets state and logs a line; unlike Unity's, it plays no animation clip.
        /// </summary>
        public void Play(string stateName)
        {
            state = stateName;
            Engine.heard.Add($"anim {name} {stateName}");
        }

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        /// <summary>
        /// This stub stores true and never clears it, whereas in Unity a trigger is reset when a
        /// transition consumes it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
        /// <summary>
        /// This stub always returns false, whereas Unity's returns true while the given layer is in
        /// a transition.
        /// </summary>
        public bool IsInTransition(int layerIndex) => false;
    }

    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, minDistance = 1, maxDistance = 500, spatialBlend;
        public AudioRolloffMode rolloffMode;

        public void Play() => Engine.heard.Add("sound " + clip?.name);
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) => Engine.heard.Add("sound " + clip?.name);
    }

    public class Light : Behaviour { }

    public class Camera : Behaviour
    {
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> made = new Dictionary<string, Shader>();
        internal static readonly List<string> properties = new List<string>();

        public Shader(string name)
        {
            this.name = name;
            made[name] = this;
        }

        public static Shader Find(string name) => made.TryGetValue(name, out Shader s) ? s : null;

        public static int PropertyToID(string name)
        {
            if (!properties.Contains(name))
                properties.Add(name);
            return properties.IndexOf(name);
        }
    }

    public class Material : Object
    {
        public Shader shader;
        public readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material(Shader shader) => this.shader = shader;

        public void SetFloat(int nameID, float value) => floats[Shader.properties[nameID]] = value;
    }
}

namespace UnityEngine.AI
{
    /// <summary>
    /// Walks its object straight toward the destination at its speed; there is no navigation mesh.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            destination = null;
            return true;
        }

        void Update()
        {
            if (destination is Vector3 d)
                transform.position = Vector3.MoveTowards(transform.position, d, speed * Time.deltaTime);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }

    public class UnityEvent<T0>
    {
        UnityAction<T0> calls;
        public void AddListener(UnityAction<T0> call) => calls += call;
        public void Invoke(T0 arg0) => calls?.Invoke(arg0);
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Dropdown : Behaviour
    {
        int m_Value;
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();

        /// <summary>Setting a different value calls onValueChanged.</summary>
        public int value
        {
            get => m_Value;
            set
            {
                if (m_Value == value)
                    return;
                m_Value = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

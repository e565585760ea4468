// Stand-in for the Unity engine, which is not on this machine: objects, components, transforms.
// Only what the game's scripts call, plus what the start needs to build scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        public HideFlags hideFlags;
        internal bool destroyed;

        internal virtual bool alive => !destroyed;

        public static void Destroy(Object obj, float t = 0) => Engine.destroyQueue.Add((obj, Time.now + t));

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.Copy(original, null);
            copy.SetActive(true);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();

        static bool Gone(Object o) => o is null || !o.alive;
        public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Gone(o);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;
        bool active = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            foreach (Type t in components.Where(t => t != typeof(RectTransform)))
                Attach((Component)Activator.CreateInstance(t));
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && alive && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        internal override bool alive => !destroyed && (transform.parent is null || transform.parent.gameObject.alive);

        public void SetActive(bool value) => active = value;
        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public void SendMessage(string methodName)
        {
            if (components.OfType<MonoBehaviour>().ToArray().Count(b => Engine.Call(b, methodName)) == 0)
                Console.Error.WriteLine($"SendMessage {methodName} has no receiver on {name}!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool alive => !destroyed && gameObject.alive;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public void SendMessage(string methodName) => gameObject.SendMessage(methodName);

        public T[] GetComponentsInChildren<T>() =>
            Tree(transform).Where(t => t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();

        static IEnumerable<Transform> Tree(Transform t) => new[] { t }.Concat(t.children.SelectMany(Tree));

        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awoken, started;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Engine.Resume(c);
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Engine.coroutines.Where(c => ReferenceEquals(c.owner, this)))
                c.stopped = true;
        }

        public static void print(object message) => Console.Error.WriteLine(message);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
        internal int resumeFrame;
        internal bool stopped;
    }

    /// <summary>
    /// Children follow their parent's position; each transform keeps its own world rotation.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform m_Parent;
        Vector3 local;
        public Quaternion rotation = Quaternion.identity;
        /// <summary>
        /// This is a plain field here: setting it does not turn the transform, and rotation never
        /// updates it, unlike Unity, where the two stay in step.
        /// </summary>
        public Vector3 localEulerAngles;

        public Transform parent => m_Parent;
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;

        public Vector3 position
        {
            get => m_Parent is null ? local : m_Parent.position + local;
            set => local = m_Parent is null ? value : value - m_Parent.position;
        }

        public void SetParent(Transform p)
        {
            Vector3 at = position;
            m_Parent?.children.Remove(this);
            m_Parent = p;
            p?.children.Add(this);
            position = at;
        }

        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 worldPosition)
        {
            if ((worldPosition - position).magnitude > 1e-6f)
                rotation = Quaternion.LookRotation(worldPosition - position);
        }
    }

    public class RectTransform : Transform { }
}

// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, ScriptableObject, Transform, SerializeField). Engine.cs runs the messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Object
    {
        private static int lastId;
        internal int id = ++lastId;
        internal bool destroyed;
        private string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        // As in Unity, a destroyed object counts as false.
        public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.Copy(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Register(copy);
            return copy;
        }

        // The copy keeps the original's local position and rotation under the new parent.
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject copy = Engine.Copy(original);
            copy.transform.SetParent(parent, false);
            Engine.Register(copy);
            return copy;
        }

        // Done at the end of the frame (or t seconds of scaled time later), as in Unity.
        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.Live().SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name = "GameObject") : this(name, true)
        {
        }

        internal GameObject(string name, bool register)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            if (register)
            {
                Engine.Register(this);
            }
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            Engine.ActiveChanged(this, wasActive);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            if (inScene && activeInHierarchy)
            {
                Engine.Wake(component);
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Depth first, over active objects only, as in Unity.
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
            {
                return default;
            }
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found != null)
                {
                    break;
                }
                found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        /// <summary>
        /// A tag that is not defined gives null here instead of throwing as Unity does; any tag
        /// string is matched as it stands.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.tag == tag);

        /// <summary>
        /// The name is compared whole, so a name holding a slash is not read as a path down the
        /// hierarchy as Unity's Find reads it.
        /// </summary>
        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// The setter only stores the flag; in Unity, turning a MonoBehaviour off or on also calls
        /// its OnDisable or OnEnable.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void StopAllCoroutines() => Engine.StopCoroutines(this);

        // As in Unity, this stops only coroutines started by name; no script starts one that way,
        // so there is nothing for it to stop.
        public void StopCoroutine(string methodName)
        {
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.InvokeRepeating(this, methodName, time, repeatRate);
    }

    public class ScriptableObject : Object
    {
    }

    public sealed class Coroutine
    {
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public int childCount => children.Count;
        public Vector3 right => rotation * Vector3.right;

        public Transform parent { get => parentTransform; set => SetParent(value, true); }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// A root object always answers 0 here, where Unity gives its place among the scene's root
        /// objects.
        /// </summary>
        public int GetSiblingIndex() => parent == null ? 0 : parent.children.IndexOf(this);

        public void Rotate(float xAngle, float yAngle, float zAngle) =>
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
    }
}

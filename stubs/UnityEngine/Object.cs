// Stand-in for the Unity engine's object model (Object, GameObject, Component, MonoBehaviour,
// Transform): only what the game's scripts and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the root transforms in SceneManager.roots, builds trees through SetParent and hands
    /// objects that become active to PlayerLoop for Awake and OnEnable.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Active objects of the running scene holding a T, in hierarchy order.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return SceneManager.roots.ToList().SelectMany(root => root.gameObject.GetComponentsInChildren<T>()).ToArray();
        }

        /// <summary>
        /// Copies the original's whole object: each component gets the original's field values,
        /// a List field a list of its own, and references inside the copied tree point at the copies.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            var source = original as GameObject ?? (original as Component).gameObject;
            var copies = new Dictionary<Object, Object>();
            var copy = source.Copy(copies);
            foreach (var pair in copies)
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, (Component)pair.Value, copies);
            copy.transform.SetParent(parent);
            // The rotation argument is ignored and the copy keeps the original's angles, unlike
            // Unity, which applies it.
            copy.transform.position = position;
            PlayerLoop.Enter(copy);
            return (T)copies[original];
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> copies)
        {
            object copyOf(object value) => value is Object o && copies.TryGetValue(o, out var copy) ? copy : value;
            for (var type = from.GetType(); type != typeof(Component); type = type.BaseType)
            {
                // Every field is copied, private and non-serialized ones too, unlike Unity, which
                // copies serialized fields only.
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = field.GetValue(from);
                    if (value is IList list && value.GetType().IsGenericType)
                    {
                        var newList = (IList)Activator.CreateInstance(value.GetType());
                        foreach (var item in list)
                            newList.Add(copyOf(item));
                        value = newList;
                    }
                    field.SetValue(to, copyOf(value));
                }
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal bool inScene
        {
            get
            {
                var root = transform;
                while (root.parent != null)
                    root = root.parent;
                return SceneManager.roots.Contains(root);
            }
        }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            SceneManager.roots.Add(transform);
        }

        /// <summary>
        /// Deactivating sends no OnDisable, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            var was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy)
                PlayerLoop.Enter(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            // A TextMesh brings the Renderer that draws it.
            if (component is TextMesh && GetComponent<Renderer>() == null)
                AddComponent<Renderer>();
            if (PlayerLoop.Running(this))
                PlayerLoop.Wake(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        /// <summary>
        /// This object's components first, then its children's, active objects only.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        void Collect<T>(List<T> found)
        {
            if (!activeSelf)
                return;
            found.AddRange(components.OfType<T>());
            foreach (var child in transform.children)
                child.gameObject.Collect(found);
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (var component in components.ToList())
                PlayerLoop.Send(component, methodName, value);
        }

        internal GameObject Copy(Dictionary<Object, Object> copies)
        {
            // The copy keeps the original's name, unlike Unity, which adds "(Clone)" to the root.
            var copy = new GameObject(name) { activeSelf = activeSelf };
            copies[this] = copy;
            copies[transform] = copy.transform;
            copy.transform.localScale = transform.localScale;
            copy.transform.eulerAngles = transform.eulerAngles;
            foreach (var component in components)
            {
                var newComponent = (Component)Activator.CreateInstance(component.GetType());
                newComponent.gameObject = copy;
                copy.components.Add(newComponent);
                copies[component] = newComponent;
            }
            foreach (var child in transform.children)
            {
                var childCopy = child.gameObject.Copy(copies);
                childCopy.transform.SetParent(copy.transform);
                childCopy.transform.localPosition = child.localPosition;
            }
            return copy;
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// The coroutine belongs to no object here, so it runs on when this behaviour's object is
        /// deactivated, unlike Unity.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return PlayerLoop.StartCoroutine(routine);
        }

        /// <summary>
        /// The engine's console, standard output here.
        /// </summary>
        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// Position, scale and turn; the world position is the parent's position plus the local one.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Transform parent { get; private set; }
        public int childCount => children.Count;

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Keeps the world position.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            var world = position;
            (parent == null ? SceneManager.roots : parent.children).Remove(this);
            parent = newParent;
            (parent == null ? SceneManager.roots : parent.children).Add(this);
            position = world;
        }

        public void Rotate(Vector3 eulers)
        {
            eulerAngles += eulers;
        }
    }
}

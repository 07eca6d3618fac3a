// Stands in for the Unity engine, which cannot run here: the scene's objects, their components and
// the messages (Awake, OnEnable, Start, Update, OnDisable) that the engine sends to scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>
        /// False for null and for a destroyed object, as in the engine.
        /// </summary>
        public static implicit operator bool(Object obj)
        {
            return obj != null && !obj.destroyed;
        }

        public static void Destroy(Object obj)
        {
            // The cast makes a Component argument throw, and the object goes at once. Unity
            // destroys a component by itself and delays destruction until after the current Update
            // loop.
            var gameObject = (GameObject)obj;
            if (gameObject.activeInHierarchy)
                gameObject.SendActivation(false);
            gameObject.transform.SetParent(null, false);
            gameObject.MarkDestroyed();
        }

        /// <summary>
        /// Copies a GameObject with its children and components; fields of the copied scripts that
        /// point into the original point at the copy.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            var copies = new Dictionary<Object, Object>();
            var copy = ((GameObject)original).Copy(copies);
            foreach (var script in copies.Values.OfType<MonoBehaviour>())
            {
                for (var type = script.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(script) is Object value && copies.TryGetValue(value, out var mapped))
                            field.SetValue(script, mapped);
                    }
                }
            }
            if (copy.activeInHierarchy)
                copy.SendActivation(true);
            return copy;
        }

        /// <summary>
        /// The components of that type on active objects, in an array of that type.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
            var result = (Object[])Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return result;
        }

        /// <summary>
        /// No scene is ever loaded here, so nothing is to be kept.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        internal Object Clone()
        {
            return (Object)MemberwiseClone();
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            this.components.Add(transform);
            all.Add(this);
            foreach (var type in components)
                AddComponent(type);
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        internal bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            var wasActive = activeInHierarchy;
            activeSelf = value;
            if (wasActive != activeInHierarchy)
                SendActivation(value);
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        private Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy && component is MonoBehaviour script)
                script.Enable();
            return component;
        }

        /// <summary>
        /// Awake and OnEnable, or OnDisable, for the scripts of this object and of its active
        /// children.
        /// </summary>
        internal void SendActivation(bool active)
        {
            foreach (var script in components.OfType<MonoBehaviour>().ToArray())
            {
                if (active && activeInHierarchy)
                    script.Enable();
                else if (!active)
                    script.Disable();
            }
            foreach (Transform child in transform.Cast<Transform>().ToArray())
            {
                if (child.gameObject.activeSelf)
                    child.gameObject.SendActivation(active);
            }
        }

        internal GameObject Copy(Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(name) { activeSelf = activeSelf };
            copies[this] = copy;
            copies[transform] = copy.transform;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            // Only Transform and MonoBehaviour scripts are copied, so components such as Text or
            // Image are missing from the copy, unlike Unity, which copies every component.
            foreach (var script in components.OfType<MonoBehaviour>())
            {
                var scriptCopy = (MonoBehaviour)script.Clone();
                scriptCopy.gameObject = copy;
                scriptCopy.awoken = scriptCopy.enabled = scriptCopy.started = false;
                copy.components.Add(scriptCopy);
                copies[script] = scriptCopy;
            }
            foreach (Transform child in transform)
                child.gameObject.Copy(copies).transform.SetParent(copy.transform, false);
            return copy;
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            all.Remove(this);
            components.ForEach(c => c.destroyed = true);
            foreach (Transform child in transform)
                child.gameObject.MarkDestroyed();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> _children = new List<Transform>();

        internal Transform parent { get; private set; }

        internal Vector3 localPosition;

        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>
        /// The world position: the parent's plus this one's local position.
        /// </summary>
        public Vector3 position
        {
            // The parent's localScale is not applied, unlike Unity, where a child's offset is
            // multiplied by its parents' scale, so here a child at local (1,0) under a parent
            // scaled 100 is one unit away, not 100.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            var worldPosition = position;
            if (this.parent != null)
                this.parent._children.Remove(this);
            this.parent = parent;
            if (parent != null)
                parent._children.Add(this);
            if (worldPositionStays)
                position = worldPosition;
        }

        public IEnumerator GetEnumerator()
        {
            return _children.GetEnumerator();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, enabled, started;

        internal void Enable()
        {
            if (enabled)
                return;
            enabled = true;
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }
            Send("OnEnable");
        }

        internal void Disable()
        {
            if (!enabled)
                return;
            enabled = false;
            Send("OnDisable");
        }

        /// <summary>
        /// Calls the script's method of that name, private ones too, as the engine does.
        /// </summary>
        internal void Send(string message)
        {
            var method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null)
                method.Invoke(this, null);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}

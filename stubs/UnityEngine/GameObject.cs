// Stand-in for the game engine's GameObject: a named node holding components, active or not.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf_ = true;
        internal bool keepOnLoad;
        /// <summary>A blank placeholder (scene or prefab part): GetComponent adds what is asked for.</summary>
        internal bool placeholder;
        /// <summary>
        /// Any integer is kept as the layer here, while Unity accepts only 0 to 31 and logs an
        /// error otherwise.
        /// </summary>
        public int layer { get; set; }
        public Transform transform { get; }

        public GameObject(string name) : this(name, true) { }
        public GameObject(string name, params Type[] components) : this(name, true) { foreach (var t in components) AddComponent(t); }
        internal GameObject(string name, bool root)
        {
            this.name = name;
            transform = new Transform();
            transform.Attach(this);
            if (root) EngineLoop.AddRoot(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => activeSelf_;
        public bool activeInHierarchy => !destroyed && activeSelf_ && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf_ == value) return;
            bool was = activeInHierarchy;
            activeSelf_ = value;
            if (was != activeInHierarchy) EngineLoop.ActiveChanged(this, activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(r.m_Type0.IsInstanceOfType)) AddComponent(r.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            if (placeholder) Placeholders.Fill(c);
            EngineLoop.Awaken(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            var c = components.FirstOrDefault(x => type.IsInstanceOfType(x) && !x.destroyed);
            if (c == null && placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface) c = AddComponent(type);
            return c;
        }
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            transform.SelfAndDescendants(includeInactive).SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent) { var c = t.gameObject.components.OfType<T>().FirstOrDefault(); if (c != null) return c; }
            return default;
        }

        /// <summary>An active object by name, or by path from a root ("/Root/Child").</summary>
        public static GameObject Find(string name)
        {
            var path = name.TrimStart('/');
            foreach (var g in EngineLoop.AllObjects())
                if (g.activeInHierarchy && (g.name == name || g.transform.Path == path)) return g;
            return null;
        }
    }
}

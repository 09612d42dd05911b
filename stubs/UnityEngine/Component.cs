// Stand-in for the game engine's Component, Behaviour and MonoBehaviour (lifecycle driven by EngineLoop).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        GameObject owner;
        public GameObject gameObject => owner;
        public Transform transform => owner?.transform;
        internal virtual void Attach(GameObject go) { owner = go; name = go.name; go.components.Add(this); }

        public T GetComponent<T>() => owner.GetComponent<T>();
        public T[] GetComponents<T>() => owner.GetComponents<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        bool enabled_ = true;
        public bool enabled
        {
            get => enabled_;
            set { if (enabled_ == value) return; enabled_ = value; if (gameObject != null && gameObject.activeInHierarchy) EngineLoop.EnabledChanged(this, value); }
        }
        public bool isActiveAndEnabled => enabled_ && gameObject != null && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(this, routine);
            coroutines.Add(co);
            co.Step();
            return co;
        }
        /// <summary>
        /// A name with no matching method throws here, as GetMethod gives null, whereas Unity logs
        /// an error and starts nothing.
        /// </summary>
        public Coroutine StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).Invoke(this, null));
        public void StopCoroutine(IEnumerator routine) { coroutines.RemoveAll(c => { if (c.Runs(routine)) { c.done = true; return true; } return false; }); }
        public void StopAllCoroutines() { foreach (var c in coroutines) c.done = true; coroutines.Clear(); }
    }
}

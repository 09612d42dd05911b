// Stand-in for the game engine's Component, Behaviour and MonoBehaviour (lifecycle driven by EngineLoop).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        GameObject owner;
        public GameObject gameObject => owner;
        public Transform transform => owner?.transform;
        public string tag { get => owner.tag; set => owner.tag = value; }
        internal virtual void Attach(GameObject go) { owner = go; name = go.name; go.components.Add(this); }
        internal Object CloneRaw() => (Object)MemberwiseClone();

        public T GetComponent<T>() => owner.GetComponent<T>();
        public Component GetComponent(Type type) => owner.GetComponent(type);
        public T[] GetComponents<T>() => owner.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => owner.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();
        public void SendMessage(string method, object arg = null) => owner.SendMessage(method, arg);
        public void BroadcastMessage(string method, object arg = null) => owner.BroadcastMessage(method, arg);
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
        public Coroutine StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).Invoke(this, null));
        public void StopCoroutine(Coroutine routine) { if (routine != null) { routine.done = true; coroutines.Remove(routine); } }
        public void StopCoroutine(IEnumerator routine) { coroutines.RemoveAll(c => { if (c.Runs(routine)) { c.done = true; return true; } return false; }); }
        public void StopAllCoroutines() { foreach (var c in coroutines) c.done = true; coroutines.Clear(); }
        public void Invoke(string methodName, float time) => EngineLoop.Delayed(Time.time + time, () => { if (this) EngineLoop.Call(this, methodName); });
        public static void print(object message) => Debug.Log(message);
    }
}

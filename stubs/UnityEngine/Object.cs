// Stand-in for the game engine's UnityEngine.Object: names, Unity's "destroyed equals null", Instantiate and Destroy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        public override string ToString() => name;
        public override bool Equals(object o) => o is Object other ? this == other : base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public static void Destroy(Object obj, float t = 0f)
        {
            if (IsNull(obj)) return;
            if (t > 0f) { float at = Time.time + t; EngineLoop.Delayed(at, () => Destroy(obj)); return; }
            EngineLoop.QueueDestroy(obj);
        }
        public static void DestroyObject(Object obj, float t = 0f) => Destroy(obj, t);
        public static void DontDestroyOnLoad(Object obj)
        {
            var go = obj as GameObject ?? (obj as Component)?.gameObject;
            // A child object marks its whole tree's root as kept here; Unity applies
            // DontDestroyOnLoad only to root objects and only warns for others.
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type t) => FindObjectsOfType(t).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object[] FindObjectsOfType(Type t) =>
            EngineLoop.AllObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => t == typeof(GameObject) ? new Object[] { g } : g.components.Where(c => t.IsInstanceOfType(c)).Cast<Object>())
                .ToArray();

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);

        static Object Instantiate(Object original, Transform parent)
        {
            if (original is GameObject go) return CloneTree(go, parent);
            if (original is Component c) { var clone = CloneTree(c.gameObject, parent); return clone.components[c.gameObject.components.IndexOf(c)]; }
            // Objects other than game objects and components get a shallow copy, sharing every
            // reference-type field with the original, whereas Unity copies their serialized data
            // into new values.
            var copy = (Object)original.MemberwiseClone();
            copy.name = original.name + "(Clone)";
            return copy;
        }

        // Copies a hierarchy with its components; references inside the copied tree point at the copies.
        static GameObject CloneTree(GameObject source, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var clone = CopyObjects(source, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Value is Component comp) Remap(comp, map);
            clone.transform.SetParent(parent, false);
            if (parent == null) EngineLoop.AddRoot(clone);
            EngineLoop.Awaken(clone);
            return clone;
        }

        static GameObject CopyObjects(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, false) { activeSelf_ = source.activeSelf, placeholder = source.placeholder, layer = source.layer };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.CopyLocal(source.transform);
            foreach (var c in source.components)
            {
                if (c is Transform) continue;
                var cc = (Component)c.MemberwiseClone();
                if (c is MonoBehaviour) Unshare(cc);
                cc.Attach(copy);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.Children.ToList())
                CopyObjects(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        /// <summary>Unity copies only a script's serialized fields: the engine's state and the script's other fields
        /// (readonly or private ones, reactive values and other plain objects) start as in a new instance.</summary>
        static void Unshare(Component clone)
        {
            var fresh = Activator.CreateInstance(clone.GetType(), true);
            for (var t = clone.GetType(); t != typeof(Behaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (t == typeof(MonoBehaviour) || (t.Assembly != typeof(Object).Assembly && !Serialized(f))) f.SetValue(clone, f.GetValue(fresh));
        }

        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static bool IsSerializableClass(Type t) => t.IsClass && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);

        /// <summary>
        /// Any value-type or array field counts as serialized here, so a public struct without
        /// [Serializable] or a multidimensional array keeps its value in the clone, while Unity
        /// leaves such fields as in a new instance.
        /// </summary>
        static bool Serialized(FieldInfo f) => !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField)))
            && (f.FieldType.IsValueType || f.FieldType == typeof(string) || typeof(Object).IsAssignableFrom(f.FieldType) || f.FieldType.IsArray
                || (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) || IsGameSerializableClass(f.FieldType));

        static bool IsGameSerializableClass(Type t) => IsSerializableClass(t) && t.Assembly != typeof(Object).Assembly;

        /// <summary>
        /// Arrays and lists of plain values, such as int[] or List&lt;string&gt;, and lists of
        /// [Serializable] class items match no branch, so the clone shares them with the original;
        /// Unity gives the clone its own copy.
        /// </summary>
        static void Remap(object comp, Dictionary<Object, Object> map)
        {
            for (var t = comp.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var v = f.GetValue(comp);
                    if (v is Object o && map.TryGetValue(o, out var n)) f.SetValue(comp, n);
                    else if (v is Array arr && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
                    {
                        var na = (Array)arr.Clone();
                        for (int i = 0; i < na.Length; i++) if (na.GetValue(i) is Object e && map.TryGetValue(e, out var ne)) na.SetValue(ne, i);
                        f.SetValue(comp, na);
                    }
                    else if (v is Array sa && IsSerializableClass(f.FieldType.GetElementType()))
                    {
                        // Unity copies [Serializable] classes by value: each element is copied, its references remapped.
                        var na = (Array)sa.Clone();
                        for (int i = 0; i < na.Length; i++)
                            if (na.GetValue(i) is object e) { var ec = memberwiseClone.Invoke(e, null); Remap(ec, map); na.SetValue(ec, i); }
                        f.SetValue(comp, na);
                    }
                    else if (v != null && IsGameSerializableClass(f.FieldType))
                    {
                        // A [Serializable] class of the game's is copied by value too, its references remapped.
                        var vc = memberwiseClone.Invoke(v, null); Remap(vc, map); f.SetValue(comp, vc);
                    }
                    else if (v is System.Collections.IList list && f.FieldType.IsGenericType && typeof(Object).IsAssignableFrom(f.FieldType.GetGenericArguments()[0]))
                    {
                        var nl = (System.Collections.IList)Activator.CreateInstance(f.FieldType);
                        foreach (var e in list) nl.Add(e is Object eo && map.TryGetValue(eo, out var ne) ? ne : e);
                        f.SetValue(comp, nl);
                    }
                }
        }
    }
}

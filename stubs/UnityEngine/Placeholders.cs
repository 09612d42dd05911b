// Stand-in for the engine's scene and prefab data: every serialized reference field of a component that the
// stand-in makes gets a blank object of the declared type (a child object named after the field).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Placeholders
    {
        /// <summary>The one length of every placeholder array or list.</summary>
        internal const int ArrayLength = 11;
        const int MaxDepth = 8;

        /// <summary>A blank object standing in for a prefab or scene part: GetComponent on it adds what is asked for.</summary>
        internal static GameObject NewObject(string name, Transform parent = null)
        {
            var go = new GameObject(name, parent == null) { placeholder = true };
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>How many placeholder parts are being made one inside another: the depth counts from the object being made.</summary>
        static int making;

        internal static void Fill(Component c) { making++; try { FillFields(c, c.gameObject, making); } finally { making--; } }

        static void FillFields(object target, GameObject owner, int depth)
        {
            if (depth > MaxDepth) return;
            for (var t = target.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || f.IsDefined(typeof(HideInInspector))) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                    if (f.GetValue(target) is object existing && !(existing is IList l && l.Count == 0)) continue;
                    var v = Make(f.FieldType, f.Name, owner, depth);
                    if (v != null) f.SetValue(target, v);
                }
        }

        static bool Fillable(Type t) =>
            typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject) ||
            (typeof(Object).IsAssignableFrom(t) && !t.IsAbstract) || IsSerializableClass(t);

        static bool IsSerializableClass(Type t) =>
            t.IsClass && !t.IsAbstract && t != typeof(string) && !typeof(Delegate).IsAssignableFrom(t) && !typeof(IEnumerable).IsAssignableFrom(t)
            && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null;

        static object Make(Type type, string name, GameObject owner, int depth)
        {
            if (type.IsArray)
            {
                var e = type.GetElementType();
                if (!Fillable(e)) return null;
                var arr = Array.CreateInstance(e, ArrayLength);
                for (int i = 0; i < ArrayLength; i++) arr.SetValue(Make(e, name + i, owner, depth), i);
                return arr;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var e = type.GetGenericArguments()[0];
                if (!Fillable(e)) return null;
                var list = (IList)Activator.CreateInstance(type);
                for (int i = 0; i < ArrayLength; i++) list.Add(Make(e, name + i, owner, depth));
                return list;
            }
            if (type == typeof(GameObject)) return NewObject(name, owner.transform);
            if (typeof(Transform) == type) return NewObject(name, owner.transform).transform;
            if (typeof(Component).IsAssignableFrom(type))
                return type.IsAbstract ? null : NewObject(name, owner.transform).AddComponent(type);
            if (typeof(Object).IsAssignableFrom(type))
                return type.IsAbstract || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null
                    ? null : Blank(type, name);
            if (IsSerializableClass(type))
            {
                var o = Activator.CreateInstance(type);
                FillFields(o, owner, depth + 1);
                return o;
            }
            return null;
        }

        /// <summary>A blank asset (texture, sprite, material, font, clip) of the given type.</summary>
        internal static Object Blank(Type type, string name)
        {
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }
    }
}

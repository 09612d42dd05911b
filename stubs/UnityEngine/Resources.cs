// Stand-in for the game engine's Resources: prefabs from plain data files under <app folder>/Resources, else placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string[] DataExtensions = { ".txt", ".json", ".csv", ".bytes", ".xml" };
        static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();
        static GameObject store;

        /// <summary>The folder the game's src/Resources is copied to, next to the build output.</summary>
        internal static string Folder => System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");

        static string DataFile(string path) =>
            DataExtensions.Select(e => System.IO.Path.Combine(Folder, path + e)).FirstOrDefault(File.Exists);

        /// <summary>The text of a data file, or null when there is none.</summary>
        internal static string ReadText(string path) { var f = DataFile(path); return f == null ? null : File.ReadAllText(f); }

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path) => Load(path, typeof(Object));

        /// <summary>A GameObject (also when any object is asked for): built from a prefab file (PrefabFile) where there is one,
        /// else a prefab placeholder named after the path (kept out of the scene); otherwise a blank asset of the asked type.</summary>
        public static Object Load(string path, Type type)
        {
            if (type == typeof(Object)) type = typeof(GameObject);
            if (loaded.TryGetValue((path, type), out var o) && o) return o;
            if (type == typeof(GameObject))
            {
                if (store == null) store = new GameObject("Prefabs", false) { activeSelf_ = false };
                var text = ReadText(path);
                o = text != null && PrefabFile.Is(text) ? PrefabFile.Build(text, System.IO.Path.GetFileName(path), store.transform)
                    : Placeholders.NewObject(System.IO.Path.GetFileName(path), store.transform);
            }
            else if (typeof(Component).IsAssignableFrom(type)) o = ((GameObject)Load(path, typeof(GameObject))).GetComponent(type);
            else o = Placeholders.Blank(type, System.IO.Path.GetFileName(path));
            return loaded[(path, type)] = o;
        }
    }
}

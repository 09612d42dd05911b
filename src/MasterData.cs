using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;

namespace DRADELOR {
    /// <summary>
    /// The master tables. They come in one JSON file that the asset download brings:
    /// {"version": n, "MS": [rows], "Quest": [rows], ...}, one array per DRADELOR.Master row type,
    /// keyed by the type's name. A table is mapped to its row type on first use.
    /// </summary>
    public class MasterData {
        public const string FileName = "master.json";
        public static readonly MasterData Instance = new MasterData();

        JsonData tables;
        readonly Dictionary<Type, IList> cache = new Dictionary<Type, IList>();

        public int Version { get; private set; }

        /// <summary>Reads the downloaded master file.</summary>
        public void Load() {
            Load(File.ReadAllText(AssetManager.GetAssetPath(FileName)));
        }

        public void Load(string json) {
            tables = JsonMapper.ToObject(json);
            Version = (int)tables["version"];
            cache.Clear();
        }

        /// <summary>True when the server's master version is newer than the loaded one.</summary>
        public bool CheckVersion(int sv) {
            EnsureLoaded();
            return sv > Version;
        }

        /// <summary>
        /// A scene started on its own (without the title's download) reads the file left by an
        /// earlier download, if there is one.
        /// </summary>
        void EnsureLoaded() {
            if (tables == null && File.Exists(AssetManager.GetAssetPath(FileName))) Load();
        }

        /// <summary>All rows of one table; empty when the table or the file is missing.</summary>
        public static List<T> Rows<T>() {
            var self = Instance;
            IList list;
            if (!self.cache.TryGetValue(typeof(T), out list)) {
                self.EnsureLoaded();
                var name = typeof(T).Name;
                list = self.tables != null && self.tables.ContainsKey(name)
                    ? JsonMapper.ToObject<List<T>>(self.tables[name].ToJson())
                    : new List<T>();
                if (self.tables != null) self.cache[typeof(T)] = list;
            }
            return (List<T>)list;
        }

        /// <summary>An HTML colour string of a row; white when it does not parse.</summary>
        public static Color ToColor(string html) {
            Color color;
            return ColorUtility.TryParseHtmlString(html, out color) ? color : Color.white;
        }
    }
}

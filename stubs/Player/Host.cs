// The host's part (what the engine's player does): starts the server stand-in, boots the game, runs frames and typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Player
{
    public class Host
    {
        const string Commands = "show, click <path>, wait <s>, scene <Name>, pinch in|out, drag <path> <dx> <dy>, add <path> <Component>, skills-csv, quit";
        static Assembly game;
        readonly Action<string> echo;
        readonly StringBuilder output = new StringBuilder();
        public bool Quit { get; private set; }

        /// <summary>echo gets each printed line as it comes (the Player passes Console.WriteLine).</summary>
        public Host(Action<string> echo = null) { this.echo = echo; }

        /// <summary>Starts the server stand-in, boots the game once per process and loads the first scene.</summary>
        public string Start(string scene) => Capture(() =>
        {
            Server.GameServerStandIn.Start();
            if (game == null) { game = Assembly.Load("Game"); EngineLoop.Boot(game); }
            LoadScene(scene);
        });

        /// <summary>Runs one command line and returns what it printed (Debug.Log lines included).</summary>
        public string Execute(string line) => Capture(() =>
        {
            var words = (line ?? "").Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return;
            var arg = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "show": Show(); break;
                case "click": Click(arg); break;
                case "wait":
                    if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var s) && s >= 0) Wait(s);
                    else Print("wait: give the seconds of game time to run, e.g. wait 1");
                    break;
                case "scene":
                    if (arg == "") Print("scene: name a scene (" + string.Join(", ", SceneManager.SceneClasses.Keys) + ")");
                    else LoadScene(arg);
                    break;
                case "pinch":
                    if (arg == "in" || arg == "out") Print(EasyTouch.Pinch(arg == "out") ? "pinch " + arg : "pinch: nothing listens to it (or EasyTouch is off)");
                    else Print("pinch: say in or out");
                    break;
                case "drag": Drag(arg); break;
                case "add": Add(arg); break;
                case "skills-csv": SkillsCsv(); break;
                case "quit": Quit = true; break;
                default: Print($"unknown command '{words[0]}' (commands: {Commands})"); break;
            }
        });

        string Capture(Action action)
        {
            lock (output) output.Clear();
            Debug.Sink = Print;
            try { action(); }
            catch (Exception e) { Debug.LogException(e); }
            lock (output) return output.ToString();
        }

        void Print(string line)
        {
            lock (output) output.AppendLine(line);
            echo?.Invoke(line);
        }

        void LoadScene(string name)
        {
            Print("scene " + name + (SceneManager.SceneClasses.ContainsKey(name) ? "" : " (no scene class in the game: blank)"));
            SceneManager.LoadScene(name);
            Wait(0.2f);
        }

        /// <summary>Runs s seconds of game time, then frames until no server reply is pending. While a reply is
        /// out, each frame first waits (up to a real second) for it, so replies land at the next frame whatever the machine's speed.</summary>
        void Wait(float seconds)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            // Game time advances here as back-to-back frames of EngineLoop.Step each, with seconds
            // divided by Step and rounded to whole frames. The Unity player's frames instead
            // follow the real clock.
            for (int i = 0, n = (int)Math.Round(seconds / EngineLoop.Step); i < n; i++) Frame();
            for (int quiet = 0; quiet < 3; quiet = EngineLoop.Pending > 0 ? 0 : quiet + 1)
            {
                if (clock.Elapsed.TotalSeconds > 30) { Print($"wait: {EngineLoop.Pending} server replies still pending"); return; }
                Frame();
            }
        }

        static void Frame()
        {
            if (EngineLoop.Pending > 0) SpinWait.SpinUntil(() => EngineLoop.Posted, 1000);
            EngineLoop.RunFrame();
        }

        /// <summary>Active objects in tree order, each with the path that show prints and click takes. Siblings of one
        /// name are told apart as name#1, name#2, ...</summary>
        static IEnumerable<(GameObject go, string path, int depth)> Active()
        {
            var stack = new Stack<(GameObject, string, int)>();
            void Push(IEnumerable<GameObject> list, string parent, int depth)
            {
                var items = list.Where(g => g && g.activeInHierarchy).ToList();
                for (int i = items.Count - 1; i >= 0; i--)
                {
                    var same = items.Where(g => g.name == items[i].name).ToList();
                    var step = same.Count > 1 ? $"{items[i].name}#{same.IndexOf(items[i]) + 1}" : items[i].name;
                    stack.Push((items[i], parent == null ? step : parent + "/" + step, depth));
                }
            }
            Push(EngineLoop.Roots, null, 0);
            while (stack.Count > 0)
            {
                var (go, path, depth) = stack.Pop();
                yield return (go, path, depth);
                Push(Enumerable.Range(0, go.transform.childCount).Select(i => go.transform.GetChild(i).gameObject), path, depth + 1);
            }
        }

        void Show()
        {
            var any = false;
            foreach (var (go, path, depth) in Active())
            {
                any = true;
                Print(new string(' ', 2 * depth) + path.Substring(path.LastIndexOf('/') + 1) + Describe(go));
            }
            if (!any) Print("show: no active objects");
        }

        /// <summary>Reads the NGUI parts without GetComponent, which would add them to a placeholder.</summary>
        static string Describe(GameObject go)
        {
            var parts = go.GetComponents<Component>();
            var s = new StringBuilder();
            foreach (var l in parts.OfType<UILabel>()) s.Append("  label=\"" + l.text?.Replace("\n", "\\n") + "\"");
            foreach (var p in parts.OfType<UISprite>()) s.Append("  sprite=" + (p.spriteName ?? "none"));
            foreach (var t in parts.OfType<UITexture>()) s.Append("  texture=" + (t.mainTexture ? t.mainTexture.name : "none"));
            foreach (var b in parts.OfType<UIButton>()) s.Append("  button=" + (b.isEnabled ? "on" : "off"));
            return s.ToString();
        }

        /// <summary>The one active object at this path (as show prints it) or ending in it; prints why not otherwise.</summary>
        GameObject Find(string path, string command)
        {
            if (path == "") { Print(command + ": name an object (a path that show prints, or a unique name)"); return null; }
            var all = Active().ToList();
            var hits = all.Where(a => a.path == path).ToList();
            if (hits.Count == 0) hits = all.Where(a => a.path.EndsWith("/" + path)).ToList();
            if (hits.Count == 0) hits = all.Where(a => ("/" + Regex.Replace(a.path, "#[0-9]+", "")).EndsWith("/" + path)).ToList();
            if (hits.Count == 1) return hits[0].go;
            Print(hits.Count == 0 ? $"{command}: no active object '{path}'"
                : $"{command}: '{path}' is ambiguous: {string.Join(", ", hits.Take(5).Select(a => a.path))}{(hits.Count > 5 ? ", ..." : "")}");
            return null;
        }

        void Click(string path)
        {
            var go = Find(path, "click");
            if (go == null) return;
            var parts = go.GetComponents<Component>();
            var buttons = parts.OfType<UIButton>().ToList();
            var listener = parts.FirstOrDefault(c => c.GetType().Name == "UIEventListener");
            if (buttons.Count == 0 && listener == null) { Print($"click: '{path}' has no UIButton"); return; }
            if (listener == null && !buttons.Any(b => b.isEnabled)) { Print($"click: '{path}' is disabled"); return; }
            Print("click " + path);
            // Handlers run directly on the found object. In NGUI a touch reaches only the topmost
            // collider under it, but here a covered button still responds.
            foreach (var b in buttons.Where(b => b.isEnabled)) EventDelegate.Execute(b.onClick);
            if (listener?.GetType().GetField("onClick")?.GetValue(listener) is Delegate d) d.DynamicInvoke(go);
        }

        /// <summary>Drags the UIScrollView at or above the path by dx, dy pixels, as a finger does.</summary>
        void Drag(string arg)
        {
            var words = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length < 3 || !float.TryParse(words[^2], NumberStyles.Float, CultureInfo.InvariantCulture, out var dx)
                || !float.TryParse(words[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out var dy))
            { Print("drag: say drag <path> <dx> <dy>, e.g. drag scrollView -600 0"); return; }
            var path = string.Join(" ", words[..^2]);
            var go = Find(path, "drag");
            if (go == null) return;
            var view = go.GetComponentInParent<UIScrollView>();
            if (view == null) { Print($"drag: no UIScrollView at or above '{path}'"); return; }
            Print($"drag {path} {dx} {dy}");
            view.Drag(new Vector2(dx, dy));
        }

        void Add(string arg)
        {
            var cut = arg.LastIndexOf(' ');
            if (cut < 0) { Print("add: say add <path> <Component>"); return; }
            var name = arg.Substring(cut + 1);
            var types = Types().Where(t => (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract).ToList();
            if (types.Count != 1)
            {
                Print(types.Count == 0 ? $"add: no component class '{name}' in the game" : $"add: '{name}' is ambiguous: {string.Join(", ", types.Select(t => t.FullName))}");
                return;
            }
            var go = Find(arg.Substring(0, cut).Trim(), "add");
            if (go == null) return;
            go.AddComponent(types[0]);
            Print($"added {types[0].Name} to {arg.Substring(0, cut).Trim()}");
        }

        /// <summary>The editor's part: checks the parts of every shipped skill prefab (CheckSkillComponent) and prints
        /// its CSV row (ExportCSV) from the parts that pass: what each of the skill's seven values does, its hit timings,
        /// knockback and effects.</summary>
        void SkillsCsv()
        {
            var dir = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", "PrefabSkill");
            var files = System.IO.Directory.Exists(dir) ? System.IO.Directory.GetFiles(dir, "*.json").OrderBy(f => f, StringComparer.Ordinal).ToList() : new List<string>();
            if (files.Count == 0) { Print("skills-csv: no skill prefabs shipped"); return; }
            Print("prefab,value_1,value_2,value_3,value_4,value_5,value_6,value_7,timing,knockback,effects");
            foreach (var file in files)
            {
                var name = System.IO.Path.GetFileNameWithoutExtension(file);
                var rows = Enumerable.Repeat("", 11).ToArray();
                rows[0] = name;
                foreach (var part in ((GameObject)Resources.Load("PrefabSkill/" + name, typeof(GameObject))).GetComponentsInChildren<Component>(true))
                {
                    if (part.GetType().GetMethod("CheckSkillComponent", Type.EmptyTypes)?.Invoke(part, null) is string problem && problem != "")
                    {
                        Print($"skills-csv: {name}: {problem.TrimEnd()}");
                        continue;
                    }
                    var export = part.GetType().GetMethod("ExportCSV", new[] { typeof(string[]).MakeByRefType() });
                    if (export == null) continue;
                    var args = new object[] { rows };
                    export.Invoke(part, args);
                    rows = (string[])args[0];
                }
                Print(string.Join(",", rows.Select(r => r.Contains(',') || r.Contains('"') ? "\"" + r.Replace("\"", "\"\"") + "\"" : r)));
            }
        }

        static IEnumerable<Type> Types()
        {
            try { return game.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }
    }
}

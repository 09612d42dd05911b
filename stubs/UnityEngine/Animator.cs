// Stand-in for the game engine's Animator: parameters, triggers and states; clip rules from an optional data file.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Parameters are kept as set. When the object has a data file Resources/Animators/&lt;path from its root&gt;.json
    /// or Resources/Animators/&lt;name&gt;.json, e.g. {"states":[{"name":"Next","when":"NextItem","length":0.5,"set":{"NextItem":false,"Count":"-1"}}]},
    /// each state starts on Play/CrossFade(name), when its "when" turns on (a parameter, or a list that must all hold,
    /// "!p" holding while p is off; a trigger is used up), or at once when it has no "when"; after "length" seconds of
    /// game time (times speed, paused while disabled) its clip ends and "set" is applied: true/false/numbers set a
    /// parameter, "+n"/"-n" add to it; a "repeat" state then starts again while its "when" holds. "parameters" gives
    /// the parameters' starting values, as a controller does.
    /// A file {"controller":"X"} takes the states of Animators/X.json, and the Animators under one root object that name
    /// the same controller share parameters, states and speed: one Animator that several fields of a scene point at.
    /// </summary>
    public class Animator : Behaviour
    {
        sealed class Rule { public string name; public string[] when; public float length; public bool repeat; public Dictionary<string, JsonElement> set; }
        static readonly ConditionalWeakTable<GameObject, Dictionary<string, Animator>> controllers = new ConditionalWeakTable<GameObject, Dictionary<string, Animator>>();
        Dictionary<string, float> values = new Dictionary<string, float>();
        HashSet<string> triggers = new HashSet<string>();
        List<Rule> rules;
        Dictionary<Rule, float> playing;
        HashSet<Rule> wasOn;
        float[] speedBox = { 1f };
        public float speed { get => speedBox[0]; set => speedBox[0] = value; }

        internal override void Attach(GameObject go)
        {
            base.Attach(go);
            values = new Dictionary<string, float>(values);
            triggers = new HashSet<string>(triggers);
            playing = new Dictionary<Rule, float>();
            wasOn = new HashSet<Rule>();
            speedBox = new[] { speedBox[0] };
            var json = Resources.ReadText("Animators/" + go.transform.Path.Replace("(Clone)", "")) ?? Resources.ReadText("Animators/" + go.name.Replace("(Clone)", ""));
            if (json == null) return;
            using (var doc = JsonDocument.Parse(json))
            {
                if (doc.RootElement.TryGetProperty("controller", out var c))
                {
                    var shared = controllers.GetOrCreateValue(go.transform.root.gameObject);
                    if (shared.TryGetValue(c.GetString(), out var a)) { (values, triggers, rules, playing, wasOn, speedBox) = (a.values, a.triggers, a.rules, a.playing, a.wasOn, a.speedBox); return; }
                    shared[c.GetString()] = this;
                    json = Resources.ReadText("Animators/" + c.GetString());
                }
            }
            using (var doc = JsonDocument.Parse(json))
            {
                if (doc.RootElement.TryGetProperty("parameters", out var ps))
                    foreach (var p in ps.EnumerateObject()) values[p.Name] = p.Value.ValueKind == JsonValueKind.True ? 1f : p.Value.ValueKind == JsonValueKind.False ? 0f : p.Value.GetSingle();
                rules = doc.RootElement.GetProperty("states").EnumerateArray().Select(s => new Rule
                {
                    name = s.TryGetProperty("name", out var n) ? n.GetString() : null,
                    when = !s.TryGetProperty("when", out var w) ? new string[0] : w.ValueKind == JsonValueKind.Array ? w.EnumerateArray().Select(x => x.GetString()).ToArray() : new[] { w.GetString() },
                    length = s.TryGetProperty("length", out var l) ? l.GetSingle() : 0f,
                    repeat = s.TryGetProperty("repeat", out var r) && r.GetBoolean(),
                    set = s.TryGetProperty("set", out var v) ? v.EnumerateObject().ToDictionary(p => p.Name, p => p.Value.Clone()) : new Dictionary<string, JsonElement>(),
                }).ToList();
            }
            EngineLoop.BeforeUpdate += Tick;
        }

        void Tick()
        {
            if (destroyed || gameObject == null || gameObject.destroyed) { EngineLoop.BeforeUpdate -= Tick; return; }
            if (!isActiveAndEnabled) return;
            foreach (var r in rules)
            {
                bool on = Holds(r);
                if (on && !wasOn.Contains(r)) { foreach (var w in r.when) triggers.Remove(w); playing[r] = 0f; }
                if (on) wasOn.Add(r); else wasOn.Remove(r);
            }
            foreach (var r in playing.Keys.ToList())
            {
                if ((playing[r] += Time.deltaTime * speed) < r.length) continue;
                playing.Remove(r);
                foreach (var (key, val) in r.set)
                {
                    if (val.ValueKind == JsonValueKind.String) values[key] = Get(key) + float.Parse(val.GetString(), System.Globalization.CultureInfo.InvariantCulture);
                    else values[key] = val.ValueKind == JsonValueKind.True ? 1f : val.ValueKind == JsonValueKind.False ? 0f : val.GetSingle();
                }
                if (r.repeat && Holds(r)) playing[r] = 0f;
            }
        }

        bool Holds(Rule r) => r.when.All(w => w.StartsWith("!") ? !GetBool(w.Substring(1)) : GetBool(w));

        float Get(string name) => values.TryGetValue(name, out var v) ? v : 0f;
        public void SetBool(string name, bool value) => values[name] = value ? 1f : 0f;
        public bool GetBool(string name) => Get(name) != 0f || triggers.Contains(name);
        public void SetInteger(string name, int value) => values[name] = value;
        public int GetInteger(string name) => (int)Get(name);
        public void SetTrigger(string name) => triggers.Add(name);
        public void ResetTrigger(string name) => triggers.Remove(name);
        /// <summary>Starts the named state's clip (a state with no rule just plays on).</summary>
        public void Play(string stateName)
        {
            var r = rules?.FirstOrDefault(x => x.name == stateName);
            if (r != null) playing[r] = 0f;
        }
        public void CrossFade(string stateName, float transitionDuration) => Play(stateName);
    }
}

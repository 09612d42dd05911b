// Stand-in for NGUI's EventDelegate (callback lists such as UIButton.onClick), Localization and NGUITools.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();
    readonly Callback callback;
    EventDelegate(Callback callback) { this.callback = callback; }

    /// <summary>Adds the callback unless the list already holds it.</summary>
    public static void Add(List<EventDelegate> list, Callback callback)
    {
        if (!list.Any(d => d.callback == callback)) list.Add(new EventDelegate(callback));
    }

    public static bool Remove(List<EventDelegate> list, Callback callback) => list.RemoveAll(d => d.callback == callback) > 0;

    /// <summary>Runs each callback in order; one removed by an earlier callback does not run.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (var d in list.ToList()) if (list.Contains(d)) d.callback?.Invoke();
    }

    static readonly ConditionalWeakTable<Object, Dictionary<string, List<EventDelegate>>> lists = new ConditionalWeakTable<Object, Dictionary<string, List<EventDelegate>>>();
    /// <summary>The owner's own list of that name: a copied widget starts empty, as callbacks added at run time are not copied.</summary>
    internal static List<EventDelegate> ListOf(Object owner, [CallerMemberName] string name = null)
    {
        var all = lists.GetOrCreateValue(owner);
        if (!all.TryGetValue(name, out var list)) all[name] = list = new List<EventDelegate>();
        return list;
    }
}

/// <summary>The text table from the game's Resources (Localization: a KEY,English header, then one KEY,text row each); a key
/// without a row reads as itself, as in NGUI.</summary>
public static class Localization
{
    static readonly Dictionary<string, string> table = (Resources.ReadText("Localization") ?? "").Split('\n').Skip(1)
        .Select(row => row.TrimEnd('\r').Split(',', 2)).Where(row => row.Length == 2).ToDictionary(row => row[0], row => row[1]);

    public static string Get(string key) => table.TryGetValue(key, out var text) ? text : key;
}

public static class NGUITools
{
    /// <summary>Detaches every child at once (so counts are right at once) and destroys it at the end of the frame.</summary>
    public static void DestroyChildren(Transform t)
    {
        foreach (Transform child in t) { child.parent = null; Object.Destroy(child.gameObject); }
    }
}

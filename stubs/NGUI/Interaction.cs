// Stand-in for NGUI's interactive parts: UIButton, UISlider, UIGrid, UIScrollView and UICenterOnChild.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    bool interactable = true;
    /// <summary>Raised when the button is clicked (the Player's "click" runs them while isEnabled).</summary>
    public List<EventDelegate> onClick => EventDelegate.ListOf(this);
    /// <summary>This game's own addition: raised when the button is pressed.</summary>
    public List<EventDelegate> onPress => EventDelegate.ListOf(this);
    public bool isEnabled { get => enabled && interactable; set => interactable = value; }
}

public class UISlider : MonoBehaviour
{
    float current;
    public List<EventDelegate> onChange => EventDelegate.ListOf(this);
    /// <summary>0 to 1; a change runs onChange.</summary>
    public float value
    {
        get => current;
        set { var v = Mathf.Clamp01(value); if (v == current) return; current = v; EventDelegate.Execute(onChange); }
    }
}

/// <summary>Lays its children out in one row, cellWidth apart, at Start, on Reposition() and at the next update after repositionNow.</summary>
public class UIGrid : MonoBehaviour
{
    const float cellWidth = 200f;
    public bool repositionNow;

    void Start() => Reposition();
    void Update() { if (repositionNow) Reposition(); }

    public List<Transform> GetChildList() => Items(transform).ToList();

    /// <summary>The children laid out under t. On a placeholder the parts made for its own serialized fields are children
    /// too (the engine stand-in puts them there); they are not items.</summary>
    internal static IEnumerable<Transform> Items(Transform t)
    {
        if (!t.gameObject.placeholder) return t.Cast<Transform>();
        var parts = t.GetComponents<MonoBehaviour>().SelectMany(FieldValues).SelectMany(v => v is IEnumerable<Object> e ? e : new[] { v as Object })
            .Select(o => o is Component c ? c.gameObject : o as GameObject).Where(g => g != null).ToHashSet();
        return t.Cast<Transform>().Where(c => !parts.Contains(c.gameObject));
    }
    static IEnumerable<object> FieldValues(MonoBehaviour b)
    {
        for (var t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (f.IsPublic || f.IsDefined(typeof(SerializeField))) yield return f.GetValue(b);
    }

    public void AddChild(Transform t) { t.parent = transform; Reposition(); }

    public void Reposition()
    {
        repositionNow = false;
        var children = GetChildList();
        for (int i = 0; i < children.Count; i++) children[i].localPosition = new Vector3(i * cellWidth, 0f, children[i].localPosition.z);
        foreach (var center in GetComponents<UICenterOnChild>()) center.Recenter();
    }
}

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();
    /// <summary>Raised when a drag starts (the Player's "drag").</summary>
    public OnDragNotification onDragStarted;
    /// <summary>Raised when the view comes to rest after being moved to a child (UICenterOnChild).</summary>
    public OnDragNotification onStoppedMoving;

    /// <summary>Scrolls back to the start.</summary>
    public void ResetPosition() => MoveTo(Vector2.zero);
    /// <summary>Scrolls to offset as NGUI does: the view's object moves the other way, so its content moves under the clip.</summary>
    internal void MoveTo(Vector2 offset)
    {
        var panel = GetComponent<UIPanel>();
        if (panel == null) return;
        transform.localPosition += (Vector3)(panel.clipOffset - offset);
        panel.clipOffset = offset;
    }

    /// <summary>The Player's "drag": a finger drags the content by delta pixels. Drag start, the movement, then drag end,
    /// where a UICenterOnChild on the view centres the child nearest to the view's centre.</summary>
    public void Drag(Vector2 delta)
    {
        onDragStarted?.Invoke();
        MoveTo(GetComponent<UIPanel>().clipOffset - delta);
        foreach (var center in GetComponentsInChildren<UICenterOnChild>()) center.Recenter();
    }
}

/// <summary>Keeps one of its children in the middle of the view: the one CenterOn names, or the nearest after a reposition or a drag.</summary>
public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);
    public OnCenterCallback onCenter;
    Vector2 point;
    public GameObject centeredObject { get; private set; }

    public void CenterOn(Transform target)
    {
        centeredObject = target != null ? target.gameObject : null;
        var view = target != null ? GetComponentInParent<UIScrollView>() : null;
        if (target != null) point = target.localPosition;
        if (view != null) view.MoveTo(point);
        onCenter?.Invoke(centeredObject);
        if (view != null) view.onStoppedMoving?.Invoke();
    }

    /// <summary>Centres on the active child nearest to the view's centre.</summary>
    internal void Recenter()
    {
        var view = GetComponentInParent<UIScrollView>();
        if (view != null) point = view.GetComponent<UIPanel>().clipOffset;
        var nearest = UIGrid.Items(transform).Where(t => t.gameObject.activeSelf)
            .OrderBy(t => ((Vector2)t.localPosition - point).magnitude).FirstOrDefault();
        if (nearest != null) CenterOn(nearest);
    }
}

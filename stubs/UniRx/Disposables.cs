// Stand-in for UniRx's disposables: CompositeDisposable, Disposable, CancellationToken and AddTo.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UniRx
{
    public sealed class CompositeDisposable : IDisposable
    {
        readonly List<IDisposable> items = new List<IDisposable>();
        bool disposed;

        public CompositeDisposable() { }
        public CompositeDisposable(params IDisposable[] disposables) { items.AddRange(disposables); }

        /// <summary>Adds an item; after Dispose the item is disposed at once.</summary>
        public void Add(IDisposable item)
        {
            if (disposed) item.Dispose(); else items.Add(item);
        }

        /// <summary>Disposes and drops the items; the container stays usable.</summary>
        public void Clear()
        {
            var old = items.ToArray();
            items.Clear();
            foreach (var d in old) d.Dispose();
        }

        public void Dispose()
        {
            if (disposed) return;
            disposed = true;
            Clear();
        }
    }

    public static class Disposable
    {
        public static readonly IDisposable Empty = new Once(null);
        public static IDisposable Create(Action dispose) => new Once(dispose);

        internal sealed class Once : IDisposable
        {
            Action action;
            public Once(Action action) { this.action = action; }
            public bool IsDisposed { get; private set; }
            public void Dispose()
            {
                if (IsDisposed) return;
                IsDisposed = true;
                var a = action; action = null; a?.Invoke();
            }
        }
    }

    /// <summary>Tells a coroutine that its subscription was disposed; default is never cancelled.</summary>
    public struct CancellationToken
    {
        readonly Disposable.Once source;
        internal CancellationToken(Disposable.Once source) { this.source = source; }
        public bool IsCancellationRequested => source != null && source.IsDisposed;
    }

    public static class DisposableExtensions
    {
        public static T AddTo<T>(this T disposable, CompositeDisposable container) where T : IDisposable
        {
            container.Add(disposable);
            return disposable;
        }

        /// <summary>Disposes the item when the component's game object is destroyed.</summary>
        public static T AddTo<T>(this T disposable, Component component) where T : IDisposable
        {
            if (component == null || component.gameObject == null) { disposable.Dispose(); return disposable; }
            ObservableDestroyTrigger.For(component.gameObject).Add(disposable);
            return disposable;
        }
    }

    /// <summary>Disposes what was added to it when its object is destroyed (even one never activated).</summary>
    internal sealed class ObservableDestroyTrigger : MonoBehaviour
    {
        // A holder, not a field per item: Instantiate copies components, and a copy must not share them.
        sealed class Holder { public ObservableDestroyTrigger owner; public readonly CompositeDisposable items = new CompositeDisposable(); }
        Holder holder;

        internal static CompositeDisposable For(GameObject go)
        {
            var t = go.GetComponent<ObservableDestroyTrigger>() ?? go.AddComponent<ObservableDestroyTrigger>();
            t.awoken = true; // the engine calls OnDestroy only on awoken components; this one must hear it even if never activated
            if (t.holder == null || !ReferenceEquals(t.holder.owner, t)) t.holder = new Holder { owner = t };
            return t.holder.items;
        }

        void OnDestroy()
        {
            if (holder != null && ReferenceEquals(holder.owner, this)) holder.items.Dispose();
        }
    }
}

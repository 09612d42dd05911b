// Stand-in for UniRx's reactive properties and ReactiveCollection: a value that tells its subscribers when it changes.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using RxSubject = System.Reactive.Subjects.Subject<int>;

namespace UniRx
{
    public interface IReadOnlyReactiveProperty<T> : IObservable<T>
    {
        T Value { get; }
    }

    /// <summary>A new subscriber gets the current value at once, then each different value that is set.</summary>
    public class ReactiveProperty<T> : IReadOnlyReactiveProperty<T>, IDisposable
    {
        T value;
        readonly Subject<T> changes = new Subject<T>();
        bool disposed;

        public ReactiveProperty() : this(default(T)) { }
        public ReactiveProperty(T initialValue) { value = initialValue; }

        public T Value
        {
            get => value;
            set
            {
                if (EqualityComparer<T>.Default.Equals(this.value, value)) return;
                this.value = value;
                if (!disposed) changes.OnNext(value);
            }
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            if (disposed) { observer.OnCompleted(); return Disposable.Empty; }
            var subscription = changes.Subscribe(observer);
            observer.OnNext(value);
            return subscription;
        }

        /// <summary>Completes the subscribers.</summary>
        public void Dispose()
        {
            if (disposed) return;
            disposed = true;
            changes.OnCompleted();
        }

    }

    /// <summary>
    /// Only the constructor taking a value is declared, so new IntReactiveProperty() does not
    /// compile here, unlike UniRx, where IntReactiveProperty also has a parameterless one.
    /// </summary>
    [Serializable] public class IntReactiveProperty : ReactiveProperty<int> { public IntReactiveProperty(int initialValue) : base(initialValue) { } }
    /// <summary>
    /// This and StringReactiveProperty have only the parameterless constructor, starting at false
    /// and null, while UniRx's versions also take an initial value.
    /// </summary>
    [Serializable] public class BoolReactiveProperty : ReactiveProperty<bool> { }
    [Serializable] public class StringReactiveProperty : ReactiveProperty<string> { }

    /// <summary>Follows a source stream from the start: holds its latest value and passes on each different one.</summary>
    public class ReadOnlyReactiveProperty<T> : IReadOnlyReactiveProperty<T>, IDisposable
    {
        T value;
        bool hasValue, completed, disposed;
        Exception error;
        readonly Subject<T> changes = new Subject<T>();
        readonly IDisposable source;

        public ReadOnlyReactiveProperty(IObservable<T> source) { this.source = source.Subscribe(OnNext, OnError, OnCompleted); }
        public ReadOnlyReactiveProperty(IObservable<T> source, T initialValue)
        {
            value = initialValue;
            hasValue = true;
            this.source = source.Subscribe(OnNext, OnError, OnCompleted);
        }

        public T Value => value;

        void OnNext(T next)
        {
            if (hasValue && EqualityComparer<T>.Default.Equals(value, next)) return;
            value = next;
            hasValue = true;
            if (!disposed) changes.OnNext(next);
        }
        void OnError(Exception e) { error = e; completed = true; if (!disposed) changes.OnError(e); }
        void OnCompleted() { completed = true; if (!disposed) changes.OnCompleted(); }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            if (disposed || completed)
            {
                if (hasValue) observer.OnNext(value);
                if (error != null) observer.OnError(error); else observer.OnCompleted();
                return Disposable.Empty;
            }
            var subscription = changes.Subscribe(observer);
            if (hasValue) observer.OnNext(value);
            return subscription;
        }

        public void Dispose()
        {
            if (disposed) return;
            disposed = true;
            source?.Dispose();
            changes.OnCompleted();
        }

    }

    public static class ReactivePropertyExtensions
    {
        public static ReadOnlyReactiveProperty<T> ToReadOnlyReactiveProperty<T>(this IObservable<T> source) => new ReadOnlyReactiveProperty<T>(source);
        public static ReadOnlyReactiveProperty<T> ToReadOnlyReactiveProperty<T>(this IObservable<T> source, T initialValue) => new ReadOnlyReactiveProperty<T>(source, initialValue);
    }

    /// <summary>A list that reports its count as items are added and removed.</summary>
    public class ReactiveCollection<T> : Collection<T>, IDisposable
    {
        readonly RxSubject count = new RxSubject();

        /// <summary>
        /// Adds and removes publish only the new count; UniRx's ReactiveCollection also reports
        /// each added or removed item on streams of its own, which are absent here.
        /// </summary>
        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); count.OnNext(Count); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); count.OnNext(Count); }
        protected override void ClearItems() { int before = Count; base.ClearItems(); if (before > 0) count.OnNext(0); }

        /// <summary>The count after each add, remove or clear; the current count first when asked.</summary>
        public IObservable<int> ObserveCountChanged(bool notifyCurrentCount = false) =>
            notifyCurrentCount ? System.Reactive.Linq.Observable.Defer(() => System.Reactive.Linq.Observable.StartWith(count, Count)) : count;

        /// <summary>Completes the count stream; the items stay.</summary>
        public void Dispose() => count.OnCompleted();
    }
}

// Stand-in for UniRx's Unit value, its subjects and FrameCountType.
using System;

namespace UniRx
{
    /// <summary>The one value of a stream that carries no data.</summary>
    public struct Unit
    {
        public static readonly Unit Default = new Unit();
    }

    public enum FrameCountType { Update, EndOfFrame }

    public interface ISubject<T> : IObserver<T>, IObservable<T> { }

    /// <summary>Hands what it is given to its current subscribers (System.Reactive's subject inside).</summary>
    public sealed class Subject<T> : ISubject<T>, IDisposable
    {
        readonly System.Reactive.Subjects.Subject<T> inner = new System.Reactive.Subjects.Subject<T>();
        public void OnNext(T value) => inner.OnNext(value);
        public void OnError(Exception error) => inner.OnError(error);
        public void OnCompleted() => inner.OnCompleted();
        public IDisposable Subscribe(IObserver<T> observer) => inner.Subscribe(observer);
        public void Dispose() => inner.Dispose();
    }
}

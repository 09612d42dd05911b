// Stand-in for UniRx's engine-side operators: frame counting, coroutines and the main thread.
using System;
using System.Collections;
using UnityEngine;
using Rx = System.Reactive.Linq.Observable;

namespace UniRx
{
    public static partial class Observable
    {
        /// <summary>Emits Time.frameCount once a frame, before Update.</summary>
        public static IObservable<long> EveryUpdate() => Rx.Create<long>(observer => Dispatcher.EveryFrame(() => observer.OnNext(Time.frameCount)));

        /// <summary>Emits 0 and completes after the given number of frames.</summary>
        public static IObservable<long> TimerFrame(int dueFrameCount) => Rx.Create<long>(observer =>
        {
            int left = dueFrameCount;
            IDisposable frame = null;
            frame = Dispatcher.EveryFrame(() =>
            {
                if (--left > 0) return;
                frame.Dispose();
                observer.OnNext(0);
                observer.OnCompleted();
            });
            return frame;
        });

        public static IObservable<Unit> NextFrame() => Rx.Select(TimerFrame(1), _ => Unit.Default);

        /// <summary>Subscribes to the source only after the given number of frames (end of frame counts like a frame).</summary>
        public static IObservable<T> DelayFrameSubscription<T>(this IObservable<T> source, int frameCount, FrameCountType frameCountType = FrameCountType.Update) =>
            Rx.Switch(Rx.Select(TimerFrame(frameCount), _ => source));

        /// <summary>Runs the coroutine on a hidden host; disposing cancels its token and silences its observer.</summary>
        public static IObservable<T> FromCoroutine<T>(Func<IObserver<T>, CancellationToken, IEnumerator> coroutine) => Rx.Create<T>(observer =>
        {
            var cancel = new Disposable.Once(null);
            Dispatcher.StartCoroutine(coroutine(new Gate<T>(observer, cancel), new CancellationToken(cancel)));
            return cancel;
        });

        sealed class Gate<T> : IObserver<T>
        {
            readonly IObserver<T> inner; readonly Disposable.Once cancel;
            public Gate(IObserver<T> inner, Disposable.Once cancel) { this.inner = inner; this.cancel = cancel; }
            public void OnNext(T value) { if (!cancel.IsDisposed) inner.OnNext(value); }
            public void OnError(Exception error) { if (!cancel.IsDisposed) inner.OnError(error); }
            public void OnCompleted() { if (!cancel.IsDisposed) inner.OnCompleted(); }
        }

        public static Coroutine StartAsCoroutine<T>(this IObservable<T> source, CancellationToken cancel = default) =>
            StartAsCoroutine(source, null, null, cancel);
        public static Coroutine StartAsCoroutine<T>(this IObservable<T> source, Action<Exception> onError, CancellationToken cancel = default) =>
            StartAsCoroutine(source, null, onError, cancel);

        /// <summary>A coroutine that ends when the source completes (onResult gets the last value) or fails.</summary>
        public static Coroutine StartAsCoroutine<T>(this IObservable<T> source, Action<T> onResult, Action<Exception> onError, CancellationToken cancel = default) =>
            Dispatcher.StartCoroutine(Await(source, onResult, onError, cancel));

        static IEnumerator Await<T>(IObservable<T> source, Action<T> onResult, Action<Exception> onError, CancellationToken cancel)
        {
            bool done = false, has = false;
            T last = default;
            Exception error = null;
            using (source.Subscribe(x => { has = true; last = x; }, e => { error = e; done = true; }, () => done = true))
                while (!done && !cancel.IsCancellationRequested) yield return null;
            if (cancel.IsCancellationRequested) yield break;
            if (error != null) { if (onError == null) throw error; onError(error); yield break; }
            if (has) onResult?.Invoke(last);
        }

        /// <summary>Delivers notifications on the main thread at the next frame.</summary>
        public static IObservable<T> ObserveOnMainThread<T>(this IObservable<T> source) => Rx.Create<T>(observer =>
        {
            var cancel = new Disposable.Once(null);
            void Post(Action a) => EngineLoop.Post(() => { if (!cancel.IsDisposed) a(); });
            var sub = source.Subscribe(x => Post(() => observer.OnNext(x)), e => Post(() => observer.OnError(e)), () => Post(observer.OnCompleted));
            return new CompositeDisposable(cancel, sub);
        });

        /// <summary>The selected value now and whenever a frame finds it changed; completes when a destroyed engine object is watched.</summary>
        public static IObservable<TProperty> ObserveEveryValueChanged<TSource, TProperty>(this TSource source, Func<TSource, TProperty> propertySelector) where TSource : class =>
            Rx.Create<TProperty>(observer =>
            {
                var current = propertySelector(source);
                observer.OnNext(current);
                IDisposable frame = null;
                frame = Dispatcher.EveryFrame(() =>
                {
                    if (source is UnityEngine.Object o && o == null) { frame.Dispose(); observer.OnCompleted(); return; }
                    var next = propertySelector(source);
                    if (System.Collections.Generic.EqualityComparer<TProperty>.Default.Equals(current, next)) return;
                    current = next;
                    observer.OnNext(next);
                });
                return frame;
            });
    }
}

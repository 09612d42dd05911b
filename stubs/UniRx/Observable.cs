// Stand-in for UniRx's Observable: factories and operators handed on to System.Reactive, time on the game clock.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Rx = System.Reactive.Linq.Observable;

namespace UniRx
{
    public static partial class Observable
    {
        static System.Reactive.Concurrency.IScheduler Clock => Dispatcher.Clock;

        // Factories
        public static IObservable<T> Create<T>(Func<IObserver<T>, IDisposable> subscribe) => Rx.Create(subscribe);
        public static IObservable<T> Return<T>(T value) => Rx.Return(value);
        public static IObservable<T> Throw<T>(Exception error) => Rx.Throw<T>(error);
        public static IObservable<T> Empty<T>() => Rx.Empty<T>();
        public static IObservable<T> Never<T>() => Rx.Never<T>();
        public static IObservable<long> Timer(TimeSpan dueTime) => Rx.Timer(dueTime, Clock);
        public static IObservable<long> Timer(TimeSpan dueTime, TimeSpan period) => Rx.Timer(dueTime, period, Clock);
        public static IObservable<long> Interval(TimeSpan period) => Rx.Interval(period, Clock);

        /// <summary>Runs the function on a worker thread; the result comes back on the main thread at the next frame.</summary>
        public static IObservable<T> Start<T>(Func<T> function) => Rx.Create<T>(observer =>
        {
            var cancel = new Disposable.Once(null);
            EngineLoop.BeginPending();
            Task.Run(() =>
            {
                T result = default;
                Exception error = null;
                try { result = function(); } catch (Exception e) { error = e; }
                // The result is handed to the main loop for the next frame. UniRx's
                // Observable.Start instead calls the observer on the thread-pool thread that ran
                // the function.
                EngineLoop.PostCompleted(() =>
                {
                    if (cancel.IsDisposed) return;
                    if (error != null) observer.OnError(error);
                    else { observer.OnNext(result); observer.OnCompleted(); }
                });
            });
            return cancel;
        });

        public static IObservable<Unit> FromEvent<TDelegate>(Func<Action, TDelegate> conversion, Action<TDelegate> addHandler, Action<TDelegate> removeHandler) =>
            FromEvent<TDelegate, Unit>(h => conversion(() => h(Unit.Default)), addHandler, removeHandler);

        /// <summary>Each subscription adds its own handler and removes it when disposed.</summary>
        public static IObservable<TEventArgs> FromEvent<TDelegate, TEventArgs>(Func<Action<TEventArgs>, TDelegate> conversion, Action<TDelegate> addHandler, Action<TDelegate> removeHandler) =>
            Rx.Create<TEventArgs>(observer =>
            {
                var handler = conversion(observer.OnNext);
                addHandler(handler);
                return Disposable.Create(() => removeHandler(handler));
            });

        public static IObservable<T> Merge<T>(this IEnumerable<IObservable<T>> sources) => Rx.Merge(sources);
        public static IObservable<T> Merge<T>(this IObservable<T> first, params IObservable<T>[] seconds) => Rx.Merge(new[] { first }.Concat(seconds));
        public static IObservable<IList<T>> Zip<T>(this IEnumerable<IObservable<T>> sources) => Rx.Zip(sources);
        public static IObservable<TResult> CombineLatest<TLeft, TRight, TResult>(this IObservable<TLeft> left, IObservable<TRight> right, Func<TLeft, TRight, TResult> selector) =>
            Rx.CombineLatest(left, right, selector);

        // Subscribing
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext) => source.Subscribe(new Observer<T>(onNext, null, null));
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action onCompleted) => source.Subscribe(new Observer<T>(onNext, null, onCompleted));
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action<Exception> onError, Action onCompleted) => source.Subscribe(new Observer<T>(onNext, onError, onCompleted));

        /// <summary>An error with no handler is thrown, as UniRx does.</summary>
        sealed class Observer<T> : IObserver<T>
        {
            readonly Action<T> onNext; readonly Action<Exception> onError; readonly Action onCompleted;
            public Observer(Action<T> onNext, Action<Exception> onError, Action onCompleted) { this.onNext = onNext; this.onError = onError; this.onCompleted = onCompleted; }
            public void OnNext(T value) => onNext(value);
            public void OnError(Exception error) { if (onError == null) throw error; onError(error); }
            public void OnCompleted() => onCompleted?.Invoke();
        }

        // Operators
        public static IObservable<TResult> Select<T, TResult>(this IObservable<T> source, Func<T, TResult> selector) => Rx.Select(source, selector);
        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate) => Rx.Where(source, predicate);
        public static IObservable<TResult> SelectMany<T, TResult>(this IObservable<T> source, Func<T, IObservable<TResult>> selector) => Rx.SelectMany(source, selector);
        public static IObservable<T> Switch<T>(this IObservable<IObservable<T>> sources) => Rx.Switch(sources);
        public static IObservable<T> Take<T>(this IObservable<T> source, int count) => Rx.Take(source, count);
        public static IObservable<T> TakeWhile<T>(this IObservable<T> source, Func<T, bool> predicate) => Rx.TakeWhile(source, predicate);
        public static IObservable<T> TakeUntil<T, TOther>(this IObservable<T> source, IObservable<TOther> other) => Rx.TakeUntil(source, other);
        public static IObservable<T> Skip<T>(this IObservable<T> source, int count) => Rx.Skip(source, count);
        public static IObservable<T> Distinct<T>(this IObservable<T> source) => Rx.Distinct(source);
        public static IObservable<T> DistinctUntilChanged<T>(this IObservable<T> source) => Rx.DistinctUntilChanged(source);
        public static IObservable<T> StartWith<T>(this IObservable<T> source, T value) => Rx.StartWith(source, value);
        public static IObservable<T> Do<T>(this IObservable<T> source, Action<T> onNext) => Rx.Do(source, onNext);
        public static IObservable<T> Finally<T>(this IObservable<T> source, Action finallyAction) => Rx.Finally(source, finallyAction);
        public static IObservable<T> Catch<T, TException>(this IObservable<T> source, Func<TException, IObservable<T>> errorHandler) where TException : Exception =>
            Rx.Catch(source, errorHandler);
        public static IObservable<T> Repeat<T>(this IObservable<T> source) => Rx.Repeat(source);
        public static IObservable<T> AsObservable<T>(this IObservable<T> source) => Rx.AsObservable(source);
        public static IObservable<Unit> AsUnitObservable<T>(this IObservable<T> source) => Rx.Select(source, _ => Unit.Default);
        public static IObservable<TResult> OfType<T, TResult>(this IObservable<T> source) => Rx.OfType<TResult>(Rx.Select(source, x => (object)x));

        // Time operators, on the game clock
        public static IObservable<T> Delay<T>(this IObservable<T> source, TimeSpan dueTime) => Rx.Delay(source, dueTime, Clock);
        public static IObservable<T> Delay<T>(this IObservable<T> source, TimeSpan dueTime, IScheduler scheduler) => Rx.Delay(source, dueTime, (System.Reactive.Concurrency.IScheduler)scheduler);

        /// <summary>Passes a value on, then ignores values until dueTime of game time has gone by.</summary>
        public static IObservable<T> ThrottleFirst<T>(this IObservable<T> source, TimeSpan dueTime) => Rx.Create<T>(observer =>
        {
            var open = DateTimeOffset.MinValue;
            return source.Subscribe(x =>
            {
                var now = Clock.Now;
                if (now < open) return;
                open = now + dueTime;
                observer.OnNext(x);
            }, observer.OnError, observer.OnCompleted);
        });
    }
}

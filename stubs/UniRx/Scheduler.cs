// Stand-in for UniRx's main-thread dispatcher and scheduler: game-clock timers, frame callbacks, a hidden coroutine host.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RxScheduler = System.Reactive.Concurrency.IScheduler;

namespace UniRx
{
    /// <summary>A clock that streams run on (ITime hands one out).</summary>
    public interface IScheduler { }

    public static class Scheduler
    {
        /// <summary>The engine's game clock (Time.time), stepped once a frame.</summary>
        public static IScheduler MainThread => Dispatcher.Clock;
    }

    internal static class Dispatcher
    {
        internal static readonly GameClock Clock = new GameClock();
        static readonly List<Frame> frames = new List<Frame>();
        static MonoBehaviour host;

        static Dispatcher() { EngineLoop.BeforeUpdate += Tick; }

        /// <summary>Runs the action once a frame (before Update) until the returned handle is disposed.</summary>
        internal static IDisposable EveryFrame(Action action)
        {
            var f = new Frame { action = action };
            frames.Add(f);
            return f;
        }

        /// <summary>Starts a coroutine on a hidden object outside the scene (never shown, never cleared).</summary>
        internal static Coroutine StartCoroutine(IEnumerator routine)
        {
            if (host == null)
            {
                var go = new GameObject("UniRx.MainThreadDispatcher", false);
                host = go.AddComponent<CoroutineHost>();
            }
            return host.StartCoroutine(routine);
        }

        static void Tick()
        {
            Clock.RunDue();
            foreach (var f in frames.ToArray())
            {
                if (f.disposed) continue;
                try { f.action(); } catch (Exception e) { Debug.LogException(e); }
            }
            frames.RemoveAll(f => f.disposed);
            if (host != null) foreach (var c in host.coroutines.ToArray()) c.Step();
        }

        sealed class Frame : IDisposable
        {
            public Action action;
            public bool disposed;
            public void Dispose() => disposed = true;
        }

        sealed class CoroutineHost : MonoBehaviour { }
    }

    /// <summary>System.Reactive's scheduler contract on game time: work comes due as frames advance Time.time.</summary>
    internal sealed class GameClock : RxScheduler, IScheduler
    {
        static readonly DateTimeOffset Epoch = new DateTimeOffset(2000, 1, 1, 0, 0, 0, TimeSpan.Zero);
        readonly List<Item> queue = new List<Item>();
        long order;

        /// <summary>Time.time to the millisecond: it is a float sum of 1/30 s steps, and due times must compare exactly.</summary>
        public DateTimeOffset Now => Epoch + TimeSpan.FromMilliseconds(Math.Round(Time.time * 1000.0));

        public IDisposable Schedule<TState>(TState state, Func<RxScheduler, TState, IDisposable> action) =>
            Schedule(state, TimeSpan.Zero, action);

        public IDisposable Schedule<TState>(TState state, DateTimeOffset dueTime, Func<RxScheduler, TState, IDisposable> action) =>
            Schedule(state, dueTime - Now, action);

        /// <summary>Queues the action for the first frame whose game time reaches now + dueTime (zero: the next frame).</summary>
        public IDisposable Schedule<TState>(TState state, TimeSpan dueTime, Func<RxScheduler, TState, IDisposable> action)
        {
            var item = new Item { due = Now + (dueTime > TimeSpan.Zero ? dueTime : TimeSpan.Zero), run = () => action(this, state) };
            lock (queue) { item.order = order++; queue.Add(item); }
            return item;
        }

        internal void RunDue()
        {
            while (true)
            {
                Item next = null;
                var now = Now;
                lock (queue)
                {
                    foreach (var i in queue)
                        if (i.due <= now && (next == null || i.due < next.due || (i.due == next.due && i.order < next.order))) next = i;
                    if (next == null) return;
                    queue.Remove(next);
                }
                if (next.disposed) continue;
                try { next.inner = next.run(); } catch (Exception e) { Debug.LogException(e); }
            }
        }

        sealed class Item : IDisposable
        {
            public DateTimeOffset due;
            public long order;
            public Func<IDisposable> run;
            public IDisposable inner;
            public bool disposed;
            public void Dispose() { disposed = true; inner?.Dispose(); }
        }
    }
}

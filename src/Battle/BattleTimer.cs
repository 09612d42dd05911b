using System;
using UniRx;

namespace DRADELOR.Battle
{
    /// <summary>
    /// A wave's time limit. Once started it counts the remaining seconds down to 0, one tick a
    /// second of game time, except while the battle is paused.
    /// </summary>
    public class BattleTimer : IDisposable
    {
        readonly ReactiveProperty<int> remaining;
        readonly ReactiveProperty<bool> started = new ReactiveProperty<bool>();
        IDisposable ticking;

        public BattleTimer(int sec)
        {
            LimitSec = sec;
            remaining = new ReactiveProperty<int>(sec);
        }

        public int LimitSec { get; private set; }
        public IReadOnlyReactiveProperty<int> Remaining { get { return remaining; } }
        public int ElapsedSec { get { return LimitSec - remaining.Value; } }

        public void Start()
        {
            if (started.Value) return;
            started.Value = true;
            ticking = Observable.Interval(TimeSpan.FromSeconds(1))
                .Where(_ => !TimeManager.Instance.Paused.Value)
                .Subscribe(_ => remaining.Value = Math.Max(0, remaining.Value - 1));
        }

        public void Stop()
        {
            if (ticking != null) ticking.Dispose();
        }

        /// <summary>Fires once sec seconds have gone by since the timer started.</summary>
        public IObservable<UniRx.Unit> SecondsAfterOnStartAsObservable(int sec)
        {
            return started.Where(s => s).Take(1)
                .SelectMany(_ => remaining.Where(r => sec <= LimitSec - r))
                .AsUnitObservable();
        }

        public void Dispose()
        {
            Stop();
            remaining.Dispose();
            started.Dispose();
        }
    }
}

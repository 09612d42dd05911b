using System;
using UniRx;

namespace DRADELOR.Battle
{
    /// <summary>
    /// A change to one stat for duration seconds of game time (0 or less: until End). Begin gives
    /// the stream that fires once when the buff ends, by time or by End (which fires it at once).
    /// </summary>
    public class Buff
    {
        public readonly CharacterParam param;
        public readonly BuffOperation operation;
        public readonly int value;
        readonly float duration;
        readonly Subject<UniRx.Unit> end = new Subject<UniRx.Unit>();

        public Buff(CharacterParam param, BuffOperation operation, int value, float duration)
        {
            this.param = param;
            this.operation = operation;
            this.value = value;
            this.duration = duration;
        }

        public IObservable<UniRx.Unit> Begin()
        {
            var timeUp = 0 < duration ? Observable.Timer(TimeSpan.FromSeconds(duration)).AsUnitObservable() : Observable.Never<UniRx.Unit>();
            return end.Merge(timeUp).Take(1);
        }

        public void End()
        {
            end.OnNext(UniRx.Unit.Default);
        }
    }
}

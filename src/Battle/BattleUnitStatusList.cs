using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;

namespace DRADELOR.Battle
{
    /// <summary>
    /// The units one side sends into a wave, in deck order. From BeginWave on, units come out while
    /// fewer than MaxInField are on the field, and the next one comes out when one is removed.
    /// Subscribers get the units already out, then each new one.
    /// </summary>
    public class BattleUnitStatusList : IObservable<BattleUnitStatus>, IDisposable
    {
        const int MaxInField = 5;

        readonly List<BattleUnitStatus> statuses;
        readonly List<BattleUnitStatus> appeared = new List<BattleUnitStatus>();
        readonly Subject<BattleUnitStatus> onAppear = new Subject<BattleUnitStatus>();
        readonly CompositeDisposable disposables = new CompositeDisposable();
        bool disposed;

        public BattleUnitStatusList(IEnumerable<Model.Unit> units, bool isFriend = false)
        {
            statuses = units.Select((unit, i) => new BattleUnitStatus(unit, isFriend, i + 1)).ToList();
        }

        /// <summary>True when every unit of the list has been defeated.</summary>
        public bool IsAllDead
        {
            get { return statuses.All(s => s.IsDead.Value); }
        }

        public void BeginWave(InBattleUnits inBattleUnits, InBattleShip inBattleShip)
        {
            inBattleUnits.OnRemove.Subscribe(_ => AppearNext(inBattleUnits)).AddTo(disposables);
            AppearNext(inBattleUnits);
        }

        void AppearNext(InBattleUnits inBattleUnits)
        {
            foreach (var status in statuses.Except(appeared).Where(s => !s.IsDead.Value).ToList())
            {
                if (MaxInField <= inBattleUnits.Count) break;
                appeared.Add(status);
                onAppear.OnNext(status);
            }
        }

        public IDisposable Subscribe(IObserver<BattleUnitStatus> observer)
        {
            foreach (var status in appeared.ToList()) observer.OnNext(status);
            return onAppear.Subscribe(observer);
        }

        public void Dispose()
        {
            if (disposed) return;
            disposed = true;
            disposables.Dispose();
            onAppear.OnCompleted();
            foreach (var status in statuses) status.Dispose();
        }
    }
}

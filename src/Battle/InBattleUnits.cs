/*
 * Tracks the live units of one battle side as an enumerable list and publishes add, death and
 * removal events through observables. SetStatusList drives spawning: each status its list emits
 * becomes a unit taken from the pool, initialized with an AI from the constructor's factory, and
 * added. Each added unit is watched, so when its IsDead flag turns true it leaves the list and
 * raises OnDead then OnRemove, and when its OnDie fires it goes back to the pool. SetPool and
 * SetInBattleShip must be called before SetStatusList, since the spawn callback and BeginWave use
 * those fields. A later SetStatusList or Dispose releases the previous list's subscriptions as one
 * group.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using DRADELOR.Battle.AI.Unit;
using UniRx.Triggers;

namespace DRADELOR.Battle
{
    public class InBattleUnits : IDisposable, IEnumerable, IEnumerable<BattleUnit>
    {
        /// <summary>
        /// インバトルのユニットたち
        /// </summary>
        List<BattleUnit> inBattleUnits = new List<BattleUnit>();
        /// <summary>
        /// 倒れたユニットの保存先
        /// </summary>
        List<BattleUnit> deadUnits = new List<BattleUnit>();

        // IDisposable
        Subject<BattleUnit> onAdd = new Subject<BattleUnit>();
        Subject<BattleUnit> onDead = new Subject<BattleUnit>();
        Subject<BattleUnit> onRemove = new Subject<BattleUnit>();

        CompositeDisposable disposables = new CompositeDisposable();
        CompositeDisposable onSetStatusListDisposables;

        Func<BattleUnit, AbstractUnitAIFSM> ai;
        UnitPool pool;
        InBattleShip inBattleShip;

        public InBattleUnits(bool isFriend, Func<BattleUnit, AbstractUnitAIFSM> ai)
        {
            this.ai = ai;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        public IObservable<BattleUnit> OnAdd { get { return onAdd.AsObservable(); } }
        public IObservable<BattleUnit> OnDead { get { return onDead.AsObservable(); } }
        public IObservable<BattleUnit> OnRemove { get { return onRemove.AsObservable(); } }
        /// <summary>
        /// 戦闘中のキャラクター数を返す
        /// </summary>
        public int Count { get { return inBattleUnits.Count; } }
        /// <summary>
        /// indexから キャラクターを取得する
        /// </summary>
        public BattleUnit this[int index] { get { return inBattleUnits[index]; } }
        public BattleUnitStatusList BattleUnitStatusList { get; private set; }

        public void SetInBattleShip(InBattleShip inBattleShip)
        {
            this.inBattleShip = inBattleShip;
        }
        public void SetPool(UnitPool pool)
        {
            this.pool = pool;
        }

        /// <summary>
        /// 出現するキャラクターをセットする
        /// キャラクターをプールしてたり単体出現以外はこれ使いましょう
        /// </summary>
        public void SetStatusList(BattleUnitStatusList battleUnitStatusList)
        {
            // Disposing the previous group cuts the old list's spawn subscription and every
            // per-unit death and pool-return watcher, so units from an earlier list stop changing
            // this collection.
            if(this.onSetStatusListDisposables != null) { this.onSetStatusListDisposables.Dispose(); }
            // The group is also added to disposables, so Dispose releases it even if SetStatusList
            // is never called again.
            this.onSetStatusListDisposables = new CompositeDisposable().AddTo(disposables);

            // The status list is tied to the same group, so it is disposed by the next
            // SetStatusList or by Dispose.
            this.BattleUnitStatusList = battleUnitStatusList.AddTo(onSetStatusListDisposables);
            // Units left from before raise OnRemove here, so the list holds only units spawned
            // from the new list.
            Clear();
            battleUnitStatusList.Subscribe((battleUnitStatus) =>
            {
                var unit = pool.GetUnit(battleUnitStatus.Status);
                unit.Initialize(battleUnitStatus, ai(unit));
                Add(unit);
            }).AddTo(onSetStatusListDisposables);
            // Subscribing first means any status emitted during BeginWave already reaches the
            // spawn callback.
            battleUnitStatusList.BeginWave(this, inBattleShip);
        }

        void Add(BattleUnit battleUnit)
        {
            inBattleUnits.Add(battleUnit);
            onAdd.OnNext(battleUnit);

            // 死んだあと取り除かれるように
            battleUnit
                .Status
                .IsDead
                .Where(a => a)
                .Take(1)
                .Subscribe((_) =>
                {
                    // The unit leaves the list before the events fire, so OnDead and OnRemove
                    // subscribers see a Count without it.
                    inBattleUnits.Remove(battleUnit);
                    onDead.OnNext(battleUnit);
                    onRemove.OnNext(battleUnit);
                })
                .AddTo(onSetStatusListDisposables);

            battleUnit
                .OnDie
                .Take(1)
                .Subscribe((_) =>
                {
                    // Take(1) means each unit is returned to the pool at most once per Add, keyed
                    // by the status's Status.
                    pool.ReturnUnit(battleUnit.Status.Status, battleUnit);
                })
                .AddTo(onSetStatusListDisposables);
        }

        void Clear()
        {
            // Copying first lets the list be emptied before OnRemove subscribers run, so they see
            // an empty collection.
            var removed = inBattleUnits.ToArray();
            inBattleUnits.Clear();
            foreach (var item in removed)
            {
                onRemove.OnNext(item);
            }
        }


        /// <summary>
        /// 返す
        /// </summary>
        public IEnumerator<BattleUnit> GetEnumerator()
        {
            return inBattleUnits.GetEnumerator();
        }

        public void Dispose()
        {
            // Releasing disposables first drops the current group and status list before the
            // subjects are disposed.
            disposables.Dispose();
            inBattleUnits.Clear();
            deadUnits.Clear();

            onAdd.Dispose();
            onDead.Dispose();
            onRemove.Dispose();
        }
    }


}

/*
 * Builds one enemy wave for a battle, either from quest start data or from an opposing player's
 * deck, and owns its timer, member status list and optional ship. The two drop properties turn
 * death signals from members and the ship into streams of defeated statuses whose drop lists are
 * non-empty. Dispose releases what the wave holds, checking Ship first because it may be null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;
using DRADELOR.Battle;
using DRADELOR.DTO.Quest_Start;

namespace DRADELOR.Model
{
    public class BattleWave : IDisposable
    {
        public readonly BattleTimer Timer;
        public readonly BattleUnitStatusList Members;
        public readonly AbstractBattleShipStatus Ship;
        private readonly List<IItemDroppable> itemDrops = new List<IItemDroppable>(); 

        /// <summary>
        /// A supplied timer is reused as is; otherwise a new one is built from the wave's
        /// limit_sec. Ship stays null when the wave has no enemy_ship.
        /// </summary>
        public BattleWave(Wave wave, BattleTimer timer = null)
        {
            Timer = timer ?? new BattleTimer(wave.limit_sec);
            Members = new BattleUnitStatusList(wave.enemy_list.Select(enemy => new EnemyUnit(enemy)));

            if (wave.enemy_ship != null)
                Ship = new NPCBattleShipStatus(new EnemyShip(wave.enemy_ship), false);
        }

        /// <summary>
        /// Deck-based waves get a fixed timer value of 90 and always have a ship, taken from the
        /// deck's current Ship value.
        /// </summary>
        public BattleWave(ReadOnlyDeck enemyDeck)
        {
            Timer = new BattleTimer(90);
            Members = new BattleUnitStatusList(enemyDeck.Members);
            Ship = new PCBattleShipStatus(enemyDeck.Ship.Value, false);
        }

        public int WaveNo { get; private set; }

        public IObservable<IItemDroppable> OnUnitItemsDrops
        {
            get
            {
                // Each member counts at most once: only the first true from its IsDead passes. It
                // is mapped to the member's status and kept only if that status is droppable with
                // at least one DropList entry.
                return Members.SelectMany(member => member.IsDead
                    .Where(a => a).Take(1)
                    .Select(_ => member.Status))
                    .OfType<Unit, IItemDroppable>()
                    .Where(item => item.DropList != null && 0 < item.DropList.Length);
            }
        }

        public IObservable<IItemDroppable> OnShipItemDrops
        {
            get
            {
                if (Ship != null)
                {
                    return Ship.IsDead
                        .Where(a => a)
                        .Select(_ => Ship.Status)
                        .OfType<Ship, IItemDroppable>()
                        .Where(item => item.DropList != null && 0 < item.DropList.Length);
                }
                return Observable.Empty<IItemDroppable>();
            }
        }

        public void Dispose()
        {
            Timer.Dispose();
            Members.Dispose();
            if (Ship != null)
                Ship.Dispose();
            itemDrops.Clear();
        }
    }
}

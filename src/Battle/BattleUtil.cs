using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DRADELOR.Battle
{
    /// <summary>The sides of the battle as seen from one character, skill orders and the damage formula.</summary>
    public static class BattleUtil
    {
        /// <summary>The living units of the character's side, the character among them.</summary>
        public static IEnumerable<BattleCharacter> GetFriendMS(BattleCharacter character)
        {
            return Units(character.IsFriend);
        }

        public static IEnumerable<BattleCharacter> GetEnemyMS(BattleCharacter character)
        {
            return Units(!character.IsFriend);
        }

        /// <summary>The living ship of the character's side, or null.</summary>
        public static BattleCharacter GetFriendBattleShip(BattleCharacter character)
        {
            return Ship(character.IsFriend);
        }

        public static BattleCharacter GetEnemyBattleShip(BattleCharacter character)
        {
            return Ship(!character.IsFriend);
        }

        public static IEnumerable<BattleCharacter> GetFriends(BattleCharacter character)
        {
            return GetFriendMS(character).Concat(new[] { GetFriendBattleShip(character) }.Where(s => s != null));
        }

        public static IEnumerable<BattleCharacter> GetEnemies(BattleCharacter character)
        {
            return GetEnemyMS(character).Concat(new[] { GetEnemyBattleShip(character) }.Where(s => s != null));
        }

        static IEnumerable<BattleCharacter> Units(bool friend)
        {
            var manager = BattleManager.Instance;
            var units = manager == null ? null : friend ? manager.InBattleFriendUnits : manager.InBattleEnemyUnits;
            return units == null ? Enumerable.Empty<BattleCharacter>() : units.Where(u => !u.Status.IsDead.Value).Cast<BattleCharacter>().ToList();
        }

        static BattleCharacter Ship(bool friend)
        {
            var manager = BattleManager.Instance;
            var inBattleShip = manager == null ? null : friend ? manager.InBattleFriendShip : manager.InBattleEnemyShip;
            var ship = inBattleShip == null ? null : inBattleShip.BattleShip.Value;
            return ship != null && !ship.Status.IsDead.Value ? ship : null;
        }

        /// <summary>The first skills once, then the loop skills over and over (0s when loop is empty).</summary>
        public static IEnumerator<int> ConcatSkillLoopList(int[] first, int[] loop)
        {
            foreach (var id in first ?? new int[0])
            {
                yield return id;
            }
            var rest = AsInfinityEnumerator(loop);
            while (rest.MoveNext())
            {
                yield return rest.Current;
            }
        }

        /// <summary>The skills over and over; 0 (no skill) for ever when there are none.</summary>
        public static IEnumerator<int> AsInfinityEnumerator(int[] all)
        {
            while (true)
            {
                if (all == null || all.Length == 0)
                {
                    yield return 0;
                    continue;
                }
                foreach (var id in all)
                {
                    yield return id;
                }
            }
        }

        /// <summary>A step of at most maxDistance from current towards target.</summary>
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistance)
        {
            var delta = target - current;
            return delta.magnitude <= maxDistance ? target : current + delta.normalized * maxDistance;
        }

        /// <summary>
        /// Damage before chance and critical: attack raised by the pilot's and the special percent,
        /// times the skill's rate (100 = x1), reduced by defense: 200 attack, pilot 30, rate 100
        /// against 100 defense gives 200 x 1.3 x 100/200 = 130.
        /// </summary>
        public static float CalcDamage(float atk, float pilotAtk, float skillAtk, float special, float defense)
        {
            return atk * (1f + pilotAtk / 100f) * (1f + special / 100f) * (skillAtk / 100f) * 100f / (100f + defense);
        }
    }
}

/*
 * Battle tests drive the game through Play's scripted commands (waits, clicks, show), then read
 * the printed log and the live battle objects. Battle opens the title once per run for the master
 * data, then opens the battle scene. Start, Wave and Enemy build the Quest_Start JSON that
 * overrides the server's reply for that scene. Most tests stun the units they don't measure, so
 * that no stray attack moves HP, SP or events, and Friend picks a friendly unit by its object
 * name. xUnit makes a new instance for each test and disposes it afterwards, which is when the
 * user data is reloaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRADELOR;
using DRADELOR.Battle;
using DRADELOR.Model;
using DRADELOR.SkillSystem;
using UniRx;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BattleTests : IDisposable
    {
        /// <summary>
        /// Static, so it outlives each test's instance: after the first Battle call, later calls in
        /// the run skip the title and its three-second wait.
        /// </summary>
        static bool masterLoaded;

        /// <summary>Quest_Start and Quest_Clear change the player's data: it is loaded afresh for the next test.</summary>
        public void Dispose()
        {
            // The loaded value is not used; the short wait after it gives the reply time to be
            // handled before the next test.
            DRADELOR.SceneManager.LoadUser().Subscribe(_ => { });
            Play.Run("wait 0.2");
        }

        /// <summary>The title's download once per run (the battle reads the master data), then the battle scene
        /// until its first wave is on (ships in, InBattle).</summary>
        static string Battle(params (string call, string json)[] replies)
        {
            // The title's download fills the master data that the battle reads, and three seconds
            // of game time are given for it to finish.
            if (!masterLoaded) { Play.Scene("Title"); Play.Run("wait 3"); masterLoaded = true; }
            // Each reply pair overrides the server call of that name for this scene. The result is
            // the scene's log followed by the log of the wait.
            return Play.Scene("Battle", replies) + Play.Run("wait 2.2");
        }

        /// <summary>
        /// Builds a successful Quest_Start reply for quest 10003 with the waves in the given order.
        /// For example, Start(Wave(60, a), Wave(2, b)) makes a two-wave battle whose second wave
        /// has a 2-second limit.
        /// </summary>
        static (string, string) Start(params string[] waves) =>
            ("Quest_Start", "{\"res_status\":0,\"sv\":1,\"quest_id\":10003,\"wave_list\":[" + string.Join(",", waves) + "]}");
        /// <summary>
        /// Every wave is sent with wave_no 1, whatever its place in wave_list. The ship argument is
        /// raw JSON and defaults to the literal null, so a wave has no enemy ship unless one is
        /// given.
        /// </summary>
        static string Wave(int limitSec, string enemies, string ship = "null") =>
            $"{{\"wave_no\":1,\"limit_sec\":{limitSec},\"enemy_list\":[{enemies}],\"enemy_ship\":{ship}}}";
        /// <summary>
        /// Repeats one enemy entry count times, all with enemy_id 1 and no drops. For example,
        /// Enemy(1000001, 1, 7) gives seven level-1 entries of that model.
        /// </summary>
        static string Enemy(int msId, int lv, int count = 1) => string.Join(",", Enumerable.Repeat(
            $"{{\"enemy_id\":1,\"ms_id\":{msId},\"lv\":{lv},\"grade\":0,\"rarity\":3,\"boss_flag\":0,\"special_skill_flag\":0,\"drop_list\":[]}}", count));

        static BattleManager Manager => BattleManager.Instance;
        /// <summary>
        /// First throws when no friendly unit in the battle has that object name.
        /// </summary>
        static BattleUnit Friend(string name) => Manager.InBattleFriendUnits.First(u => u.name == name);

        static void Stun(IEnumerable<BattleCharacter> characters)
        {
            // ToList copies the units first, so the collection may change while the stuns go on. A
            // Stun stops a unit from acting (J28 checks CanAction), and 1000 is far longer than
            // the 5 used there.
            foreach (var c in characters.ToList()) c.RequestAbnormalState(new Stun(null, c, 1000));
        }

        [Fact]
        public void J26_TwoWavesAreWonTheResultIsSentAndBackLeadsToTheQuestScene()
        {
            Battle();
            Play.Scene("MyPage");
            LevelManager.Instance.ChangeToBattle(10003);
            // wait 100 lets both waves be won and the result be sent; show adds the screen, where
            // the clear label is found.
            var log = Play.Run("wait 1", "wait 100", "show");
            Assert.Contains("Battle: wave 1/2", log);
            Assert.Contains("Battle: wave 2/2", log);
            Assert.Contains("Battle: Win (MissionClear)", log);
            Assert.Contains("label=\"Mission clear", log);
            Assert.Equal(52500, LocalUser.Instance.Coin.Total.Value);
            // BackButton leaves the result for MyPage, the scene the quest was started from.
            Assert.Contains("LevelManager: to MyPage", Play.Run("click BackButton", "wait 0.5"));

            // A refused start leaves after its popup, back to the quest's scene.
            Play.Scene("MyPage", ("Quest_Start", Refused));
            LevelManager.Instance.ChangeToBattle(10003);
            // The refused reply's err_msg becomes the popup's label.
            Assert.Contains("label=\"No stamina\"", Play.Run("wait 1", "show"));
            Assert.Contains("LevelManager: to MyPage", Play.Run("click positiveButton", "wait 0.5"));
        }

        /// <summary>
        /// res_status 1 with a message; it is used both to refuse a start and to refuse a result.
        /// </summary>
        const string Refused = "{\"res_status\":1,\"sv\":1,\"err_msg\":\"No stamina\"}";

        [Fact]
        public void J26_TimeRunningOutInTheSecondWaveLosesTheBattleAndARefusedResultStillLeadsBack()
        {
            // The second wave pits a level-40 enemy against a 2-second limit, so time runs out
            // there after the level-1 first wave; the result call is then refused.
            Battle(Start(Wave(60, Enemy(1000001, 1)), Wave(2, Enemy(1000002, 40))), ("Quest_Clear", Refused));
            // wait 60 covers both waves. positiveButton closes the refused result's popup, and the
            // back button must still be on after that.
            var log = Play.Run("wait 60", "click positiveButton", "show");
            Assert.Contains("Battle: wave 2/2", log);
            Assert.Contains("Battle: Lose (FailureByTimeUp)", log);
            Assert.Contains("label=\"Mission failed: FailureByTimeUp", log);
            Assert.Contains("BackButton  label=\"Back\"  button=on", log);
        }

        /// <summary>The mission ship attacks after each action interval with its rotation (First [1], then Loop
        /// [1, 1, 2]); at half HP its HP row (priority 1) replaces the rotation with [2, 1].</summary>
        [Fact]
        public void J27_EnemyShipAttacksOnItsIntervalAndAnHPRowReplacesItsRotation()
        {
            // No enemy units, only a boss ship with action set 1, so every attack the test sees
            // comes from the ship.
            Battle(Start(Wave(90, "", "{\"enemy_id\":4,\"ship_id\":3000001,\"lv\":1,\"rarity\":4,\"boss_flag\":1,\"action_set_id\":1}")));
            // Stunned friends don't hurt the ship, so its HP stays above half until the test cuts
            // it.
            Stun(Manager.InBattleFriendUnits);
            var ship = Manager.InBattleEnemyShip.BattleShip.Value;
            var seen = new HashSet<Skill>();
            var attacks = new List<(string name, float time)>();
            // Polls every 0.1 s, at most 400 times (40 s of game time), until count attacks are
            // seen. Each attack shows up as a new Skill object under the ship. seen.Add is true
            // only the first time, so each attack is recorded once, with its clone suffix removed.
            void Record(int count)
            {
                for (int i = 0; i < 400 && attacks.Count < count; i++)
                {
                    Play.Run("wait 0.1");
                    foreach (var skill in ship.GetComponentsInChildren<Skill>().Where(seen.Add))
                        attacks.Add((skill.name.Replace("(Clone)", ""), Time.time));
                }
            }
            // First [1] gives one ShipGun01; the loop [1, 1, 2] then gives ShipGun01, ShipGun01,
            // ShipMissile01.
            Record(4);
            Assert.Equal(new[] { "ShipGun01", "ShipGun01", "ShipGun01", "ShipMissile01" }, attacks.Select(a => a.name));
            Assert.True(attacks[1].time - attacks[0].time >= ship.Status.ActionInterval);

            // Integer math: a max HP of 1000 gives 1000 * 6 / 10 = 600 damage, which leaves 400,
            // below half.
            ship.Status.ApplyDamage(null, (int)ship.Status.MaxHp.Value * 6 / 10);
            // Three more attacks under the [2, 1] rotation: ShipMissile01, ShipGun01, then
            // ShipMissile01 again as the rotation loops.
            Record(7);
            Assert.Equal(new[] { "ShipMissile01", "ShipGun01", "ShipMissile01" }, attacks.Skip(4).Select(a => a.name));
        }

        [Fact]
        public void J28_BuffsAddThenMultiplyAndResistancesKeepAilmentsOff()
        {
            Battle(Start(Wave(60, Enemy(1000002, 1))));
            Stun(Manager.InBattleEnemyUnits);
            var lancer = Friend("Lancer");
            var status = lancer.Status;
            var defense = (int)status.DefenseBullet.Value;
            // The battle value starts 10% above the unit's own value (status.Status), rounded; a
            // base of 100 reads 110.
            Assert.Equal(Mathf.RoundToInt((int)status.Status.DefenseBullet.Value * 1.1f), defense);
            // Add goes in before Multiply, and 1500 acts as ×1.5: from 110, (110 + 20) * 1.5 =
            // 195.
            lancer.DoApplyBuff(null, CharacterParam.DefenseBullet, BuffOperation.Add, 20, 0);
            lancer.DoApplyBuff(null, CharacterParam.DefenseBullet, BuffOperation.Multiply, 1500, 0);
            Assert.Equal(Mathf.RoundToInt((defense + 20) * 1.5f), (int)status.DefenseBullet.Value);
            // 500 acts as ×0.5, a lowering, so Dodge is flagged as a debuff. Unlike the buffs
            // given 0 as the last argument, this one, given 1, is gone after the 1.5-second wait
            // below.
            lancer.DoApplyBuff(null, CharacterParam.Dodge, BuffOperation.Multiply, 500, 1);
            Assert.True(status.IsDebuff[CharacterParam.Dodge].Value);
            // After 300 damage, raising max HP by 500 must leave HP at the new maximum.
            status.ApplyDamage(null, 300);
            lancer.DoApplyBuff(null, CharacterParam.MaxHP, BuffOperation.Add, 500, 0);
            Assert.Equal((int)status.MaxHp.Value, (int)status.HP.Value);

            // A Stun is accepted and stops all actions.
            Assert.True(lancer.RequestAbnormalState(new Stun(null, lancer, 5)));
            Assert.False(status.AbnormalState.CanAction());
            // The resistance state is accepted and ends the current Stun. While it lasts, a new
            // Stun is refused, yet NoSkill, a different ailment, is still accepted and blocks the
            // special skill.
            Assert.True(lancer.RequestAbnormalState(AbnormalState.Stun.GetResistanceState(null, lancer, 10)));
            Assert.False(status.AbnormalState.Is(AbnormalState.Stun));
            Assert.False(lancer.RequestAbnormalState(new Stun(null, lancer, 5)));
            Assert.True(lancer.RequestAbnormalState(new NoSkill(null, lancer, 5)));
            Assert.False(status.CanUseSpecialSkill(true));

            var shown = Play.Run("wait 1.5", "show");
            Assert.False(status.IsDebuff[CharacterParam.Dodge].Value);
            // The unit's label lists its effects: the Dodge debuff has ended, the two buffs
            // remain, and the timed states show their remaining seconds as one digit.
            Assert.Matches(@"label=""Lancer  HP \d+/\d+  SP \d+  Forward  \[MaxHP up, DefenseBullet up, AbnormalStateResistanceForStun \ds, NoSkill \ds\]""", shown);
            // ResetBuff returns defense to its starting value, and HP still equals max HP once the
            // MaxHP buff is gone.
            status.ResetBuff();
            Assert.Equal(defense, (int)status.DefenseBullet.Value);
            Assert.Equal((int)status.MaxHp.Value, (int)status.HP.Value);
        }

        [Fact]
        public void J29_ANonRepeatingPassiveFiresOncePerBattleARepeatingOneEveryTime()
        {
            // The default battle runs to a win, with one counter on each unit's passive-skill
            // events.
            Battle();
            int ironWall = 0, focus = 0;
            Friend("Bastion").OnPassiveSkill.Subscribe(_ => ironWall++);
            Friend("Valkyrie").OnPassiveSkill.Subscribe(_ => focus++);
            Assert.Contains("Battle: Win", Play.Run("wait 100"));
            // Bastion's passive is the one that does not repeat, so it fires once; Valkyrie's
            // repeats and fires more than five times over the battle.
            Assert.Equal(1, ironWall);
            Assert.True(focus > 5);
        }

        /// <summary>Damage through a skill's Action_ApplyDamage: a sure critical hit within the formula's 5%, the SP
        /// it gives, a sure miss, a hit kept off by AvoidApplyDamage, and a killing blow's SP (as any hit's).</summary>
        [Fact]
        public void J30_SkillDamageHitsCriticalsMissesAndIsAvoided()
        {
            Battle(Start(Wave(60, Enemy(1000002, 1))));
            Stun(Manager.InBattleFriendUnits.Concat(Manager.InBattleEnemyUnits));
            var lancer = Friend("Lancer");
            var target = Manager.InBattleEnemyUnits[0];
            // The huge Hit makes the hit sure and Critical +2000 makes the critical sure, so the
            // first attack deals full critical damage.
            lancer.DoApplyBuff(null, CharacterParam.Hit, BuffOperation.Add, 100000, 0);
            lancer.DoApplyBuff(null, CharacterParam.Critical, BuffOperation.Add, 2000, 0);
            // Returns the target's HP drop over one attack plus a second for it to land. Both
            // sides are stunned, so nothing else changes HP.
            int Attack()
            {
                var before = (int)target.Status.HP.Value;
                lancer.RequestAttack(1, out _);
                Play.Run("wait 1");
                return before - (int)target.Status.HP.Value;
            }

            // Expected critical damage is the base damage times (1.5 + CriticalDamage / 250). With
            // CriticalDamage 125 that factor is 2, so a base of 800 gives 1600, and the attack
            // must land within 5% of that.
            var damage = BattleUtil.CalcDamage((int)lancer.Status.AttackBeam.Value, lancer.Status.Status.Pilot.Value.Fight.Value, 100, 0,
                (int)target.Status.DefenesBeam.Value) * (1.5f + (int)lancer.Status.CriticalDamage.Value / 250f);
            Assert.InRange(Attack(), Mathf.RoundToInt(damage * 0.95f), Mathf.RoundToInt(damage * 1.05f));
            // SP after one hit is ceil(10 + damage * 1.05 / 1000); with damage 1600 that is
            // ceil(11.68) = 12.
            Assert.Equal(Mathf.CeilToInt(10 + damage * 1.05f / 1000f), lancer.Status.SP.Value);

            // A huge Dodge makes the miss sure, so the attack deals 0; ResetBuff then clears the
            // Dodge.
            target.DoApplyBuff(null, CharacterParam.Dodge, BuffOperation.Add, 1000000, 0);
            Assert.Equal(0, Attack());
            target.Status.ResetBuff();
            // AvoidApplyDamage with 1 keeps off one hit: the next attack deals 0 and the one after
            // it lands.
            target.RequestAbnormalState(new AvoidApplyDamage(null, target, 1));
            Assert.Equal(0, Attack());
            Assert.True(Attack() > 0);

            // With AttackBeam ×3 and the target left at 1 HP, the killing hit's SP is counted from
            // damage * 3 at its 5% top, not from the 1 HP it removed.
            var sp = lancer.Status.SP.Value;
            lancer.DoApplyBuff(null, CharacterParam.AttackBeam, BuffOperation.Multiply, 3000, 0);
            target.Status.ApplyDamage(null, (int)target.Status.HP.Value - 1);
            Attack();
            Assert.True(target.Status.IsDead.Value);
            Assert.Equal(sp + Mathf.CeilToInt(10 + damage * 3 * 1.05f / 1000f), lancer.Status.SP.Value);
        }

        /// <summary>A faulty prefab (no effect) put beside the shipped ones: its fault is printed, its other parts
        /// exported, and the export goes on.</summary>
        [Fact]
        public void J30_SkillsCsvChecksAndExportsEveryShippedSkill()
        {
            Play.Scene("Title");
            // Broken01 is Rush01's prefab file without its effectPrefab entry, so its
            // Action_PlayEffect has no effect set.
            var folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", "PrefabSkill");
            var broken = System.IO.Path.Combine(folder, "Broken01.json");
            // If Rush01.json no longer holds that exact text, Replace changes nothing and the copy
            // has no fault, so the fault-line assert fails.
            System.IO.File.WriteAllText(broken, System.IO.File.ReadAllText(System.IO.Path.Combine(folder, "Rush01.json")).Replace(",\"effectPrefab\":\"@PrefabBattleEffect/Hit01\"", ""));
            string csv;
            // The file is deleted even when the command throws, so later exports never see it.
            try { csv = Play.Run("skills-csv"); }
            finally { System.IO.File.Delete(broken); }
            Assert.Contains("prefab,value_1,value_2,value_3,value_4,value_5,value_6,value_7,timing,knockback,effects", csv);
            Assert.Contains("Rush01,Attack (Beam/1/) ,AvoidApplyDamage (Permillage(*0.001)),AvoidApplyDamage (Times(count)),,,,,0.4s 0s ,KnockBack,Hit01/ ", csv);
            Assert.Contains("Repair01,Resistance for Stun (Permillage(*0.001)),Resistance for Stun (Time(sec)),", csv);
            // Exactly 14 rows name the Hit01 effect. Broken01's fault is the only line the command
            // prints with its prefix, and Broken01's row still follows.
            Assert.Equal(14, csv.Split('\n').Count(l => l.Contains("Hit01/")));
            Assert.Equal(new[] { "skills-csv: Broken01: Hit, Action_PlayEffect に エフェクトプレハブ が設定されてない" },
                csv.Split('\n').Where(l => l.StartsWith("skills-csv:")));
            Assert.Contains("Broken01,Attack (Beam/1/) ,", csv);
        }

        /// <summary>Icon taps ask for special skills unless the SP is short or their order is locked; swipes change the line unless
        /// locked; the ship's tap works once its charge (31 timer ticks) is in, once a battle.</summary>
        [Fact]
        public void J31_IconTapsAndSwipesFollowTheLocksAndTheShipCharge()
        {
            Battle();
            var lancer = Friend("Lancer");
            // With too little SP, the tap is ignored without a not-ready message.
            Assert.DoesNotContain("Lancer: special skill not ready", Play.Run("click icons10/button", "wait 0.2"));
            lancer.Status.AddSp(100);
            // With enough SP now, both locks are set, so the tap and the swipe down must do
            // nothing.
            BattleFunction.UseSpecialSkillOrder1.Lock();
            BattleFunction.ChangePosition.Lock();
            try
            {
                Assert.DoesNotContain("uses", Play.Run("click icons10/button", "click icons10/down", "wait 0.2"));
                Assert.Equal(100, lancer.Status.SP.Value);
                Assert.Equal(BattlePosition.Forward, lancer.Status.Position.Value);
            }
            finally
            {
                // Unlocked in finally so that a failing assert doesn't leave the later steps and
                // tests locked.
                BattleFunction.UseSpecialSkillOrder1.Unlock();
                BattleFunction.ChangePosition.Unlock();
            }
            // Once unlocked, the same tap uses Rush01 and the swipe down moves Lancer to Backward.
            Assert.Contains("Lancer uses Rush01", Play.Run("click icons10/button", "wait 1.2"));
            Assert.Matches(@"label=""Lancer  SP \d+  Backward""", Play.Run("click icons10/down", "wait 0.1", "show"));

            // The ship's tap is refused until its charge is in.
            Assert.Contains("Albatross: special skill not ready", Play.Run("click shipIcon/button", "wait 0.2"));
            // After 36 seconds one charge is stored, and the count toward the next one stands at 0
            // of 30.
            Assert.Contains("label=\"Charge 1  (0/30)\"", Play.Run("wait 36", "show"));
            // Using the ship's skill spends the charge: five seconds later it is still not ready,
            // and the label shows Charge 0.
            Assert.Contains("Albatross uses ShipMissile01", Play.Run("click shipIcon/button", "wait 0.2"));
            Assert.Contains("Albatross: special skill not ready", Play.Run("wait 5", "click shipIcon/button", "wait 0.2"));
            Assert.Contains("label=\"Charge 0  (0/30)\"", Play.Run("show"));
        }

        /// <summary>An effect played again while it plays stays on for the new run, and Stop ends it.</summary>
        [Fact]
        public void J31_AnEffectPlayedAgainWhileItPlaysStaysOnUntilStopped()
        {
            Battle();
            // The Hit01 effect is played, then played again 0.05 s later while it still runs.
            var effect = (BattleEffect)EffectManager.Instance.GetEffectInstance("PrefabBattleEffect/Hit01", true);
            EffectManager.Instance.PlayEffect(effect);
            Play.Run("wait 0.05");
            effect.Play(DefaultTime.Instance);
            Play.Run("wait 0.05");
            // The effect is still active after its second run began.
            Assert.True(effect.gameObject.activeSelf);
            var finished = false;
            effect.OnFinished.Subscribe(_ => finished = true);
            // OnFinished fires inside Stop, since the assert straight after it already sees the
            // flag.
            effect.Stop();
            Assert.True(finished);
        }

        /// <summary>At most five units are on the field; a defeated one leaves (dead, then removed events), the next
        /// comes out, and the defeated one's object goes back to the pool for the next unit of its model.</summary>
        [Fact]
        public void J32_DefeatedUnitsLeaveTheNextComeOutAndObjectsAreReused()
        {
            // Seven level-1 enemies of one model, five of them on the field at the start; everyone
            // is stunned so only the test's blows kill.
            Battle(Start(Wave(60, Enemy(1000001, 1, 7))));
            Stun(Manager.InBattleFriendUnits.Concat(Manager.InBattleEnemyUnits));
            var enemies = Manager.InBattleEnemyUnits;
            var dead = new List<BattleUnit>();
            var removed = new List<BattleUnit>();
            enemies.OnDead.Subscribe(dead.Add);
            enemies.OnRemove.Subscribe(removed.Add);
            Assert.Equal(5, enemies.Count);

            var first = enemies[0];
            // The dead and removed events fire within ApplyDamage, and the sixth enemy takes the
            // free place, so the count stays 5 without the first.
            first.Status.ApplyDamage(null, 100000);
            Assert.Equal(new[] { first }, dead);
            Assert.Equal(new[] { first }, removed);
            Assert.Equal(5, enemies.Count);
            Assert.DoesNotContain(first, enemies);
            // Within 0.3 s the defeated unit's object is switched off and back in the pool.
            Play.Run("wait 0.3");
            Assert.False(first.gameObject.activeSelf);

            // enemies[0] is now another unit. Its death brings out the seventh enemy, which gets
            // the first unit's pooled object: switched on again, with the HP the assert expects of
            // a new unit rather than the 0 it died with.
            enemies[0].Status.ApplyDamage(null, 100000);
            Assert.Contains(first, enemies);
            Assert.True(first.gameObject.activeSelf);
            Assert.Equal(1320, (int)first.Status.HP.Value);
        }
    }
}

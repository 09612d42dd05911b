/*
 * Runs passive skills during a battle wave. Callers pass an event type, the character that raised
 * it and that event's targets. The manager takes the publisher's passive skills for that event
 * whose condition holds, finds each skill's target characters from a group and an optional
 * key/value filter, and runs every effect through a permille chance roll. The roll can apply a
 * buff, an abnormal state, a resistance or a heal, and each success is reported on the publisher's
 * OnPassiveSkill stream. Events only count between BeginWave and EndWave, and a per-publisher
 * record keeps a non-repeating skill from firing twice while this manager lives.
 */
using DRADELOR.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UniRx;

namespace DRADELOR.Battle
{
    /// <summary>
    /// Scene-level singleton. The wave flag and the used-skill record are per instance, so
    /// destroying the component resets both.
    /// </summary>
    public class PassiveSkillManager : MonoBehaviour
    {
        /// <summary>
        /// Set from Awake and cleared in OnDestroy, so it always points at the live component or is
        /// null.
        /// </summary>
        static private PassiveSkillManager instance; 
        /// <summary>
        /// Creates the manager on first access. AddComponent runs Awake at once on the new active
        /// GameObject, which stores it in instance, so the return below sees the new component.
        /// During application quit it returns null instead, so callers touching Instance from their
        /// own teardown must allow for null.
        /// </summary>
        static public PassiveSkillManager Instance
        {
            get
            {
                if (instance == null)
                {
                    if (quitting)
                    {
                        return null;
                    }

                    new GameObject("PassiveSkillManager").AddComponent<PassiveSkillManager>();
                }
                return instance;
            }
        }

        /// <summary>
        /// Whichever PassiveSkillManager wakes last becomes the instance. No check for an existing
        /// one is made.
        /// </summary>
        private void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// Non-null exactly while a wave is active. RaiseEvent ignores every event when this is
        /// null.
        /// </summary>
        private CompositeDisposable waveDisposables;

        /// <summary>
        /// Skills that have already passed their condition once, kept per publisher. It is only
        /// cleared in OnDestroy, not at EndWave, so a non-repeating skill stays spent across later
        /// waves too.
        /// </summary>
        private Dictionary<BattleCharacter,List<IPassiveSkill>> used = new Dictionary<BattleCharacter, List<IPassiveSkill>>();

        /// <summary>
        /// Must be paired with EndWave. Calling it twice without EndWave in between throws.
        /// </summary>
        public void BeginWave(BattleWave wave)
        {
            if (waveDisposables != null)
            {
                throw new Exception("Already wave has started.");
            }

            // AddTo ties the container to this component, so it is disposed even if the manager is
            // destroyed mid-wave.
            waveDisposables = new CompositeDisposable().AddTo(this);
        }

        /// <summary>
        /// Safe to call when no wave is active, and safe to call repeatedly.
        /// </summary>
        public void EndWave()
        {
            if (waveDisposables != null)
            {
                waveDisposables.Dispose();
                waveDisposables = null;
            }
        }
        
        /// <summary>
        /// Condition checks, target lookups and effect rolls all run synchronously inside this
        /// call, in the order of the publisher's PassiveSkillList and then each skill's Effects.
        /// </summary>
        public void RaiseEvent(PassiveSkillEvent e, BattleCharacter publisher , BattleCharacter[] targets)
        {
            // Events that arrive outside a wave, or that have no publisher, are dropped without
            // recording anything.
            if (waveDisposables == null)
            {
                return;
            }

            if (publisher == null)
            {
                return;
            }

            // The publisher's used list is created on its first event, even if no skill ends up
            // firing.
            if (!used.ContainsKey(publisher))
            {
                used.Add(publisher,new List<IPassiveSkill>());
            }
            

            // Deferred query: each skill's condition is checked only when the foreach below
            // reaches it. Effects of earlier skills can therefore change whether later skills
            // pass.
            var skills = publisher.Status.Status.PassiveSkillList
                .Where(skill => skill.EventType == e)
                .Where(skill => IsPassCondition(skill, publisher, targets))
                ;

            foreach (IPassiveSkill skill in skills)
            {
                bool fire = false;

                // The skill is marked as used once its condition passes, before any chance roll. A
                // non-repeating skill whose rolls all fail is still spent and will not fire again.
                if (!used[publisher].Contains(skill))
                {
                    used[publisher].Add(skill);
                    fire = true;
                }

                // Repeating skills fire on every matching event, but they still join the used list
                // on their first pass.
                if (skill.Repeat)
                {
                    fire = true;
                }

                if (fire == false)
                    continue;
                
                // With TargetKey None the key filter is skipped entirely. Otherwise a character is
                // kept only when its key value passes the operator against TargetValue.
                Func<int, bool> comparator = GetComparator(skill.TargetValueOperator, skill.TargetValue);
                Func<BattleCharacter, int> keySelector = GetKeySelector(skill.TargetKey, skill.TargetValue);
                // Lazy sequence, enumerated anew by every effect handler. Each effect therefore
                // sees group membership and key values as they stand when it runs, including
                // changes made by the skill's earlier effects.
                IEnumerable<BattleCharacter> characters = GetCharacterByGroup(skill.TargetGroup, publisher, targets).Where(character => skill.TargetKey == PassiveSkillKey.None || comparator(keySelector(character)));

                foreach (IPassiveSkillEffect effect in skill.Effects)
                {
                    // Effect types with no case leave handler null. They do nothing and raise no
                    // OnPassiveSkill notification.
                    Func<bool> handler = null;

                    switch (effect.EffectType)
                    {
                        case PassiveSkillEffectType.ParameterMaxHP:
                        case PassiveSkillEffectType.ParameterSpeed:
                        case PassiveSkillEffectType.ParameterAttackBullet:
                        case PassiveSkillEffectType.ParameterAttackBeam:
                        case PassiveSkillEffectType.ParameterDefenseBullet:
                        case PassiveSkillEffectType.ParameterDefenseBeam:
                        case PassiveSkillEffectType.ParameterCritical:
                        case PassiveSkillEffectType.ParameterCriticalDamage:
                        case PassiveSkillEffectType.ParameterHit:
                        case PassiveSkillEffectType.ParameterDodge:

                            // For the parameter effects, Value1 is the chance in permille, Value2
                            // the duration, Value3 the BuffOperation and Value4 the amount.
                            void BuffParam()
                            {
                                foreach (BattleCharacter character in characters)
                                {
                                    // The effect type's numeric value is reused directly as the
                                    // CharacterParam to buff.
                                    CharacterParam target = (CharacterParam)effect.EffectType;
                                    BuffOperation buffOperation = (BuffOperation)effect.Value3;
                                    int value = effect.Value4;
                                    int duration = effect.Value2;

                                    character.DoApplyBuff(publisher, target, buffOperation, value, duration);
                                }
                            }

                            // Builds the delayed action only. The roll and the buff happen when
                            // handler is invoked below.
                            handler = DoAtPermillage(effect.Value1, BuffParam);

                            break;
                        case PassiveSkillEffectType.Stun:
                            void HandleStun()
                            {
                                foreach (BattleCharacter character in characters)
                                {
                                    // For the plain abnormal states, Value1 is the chance and
                                    // Value2 is passed to the state constructor along with
                                    // publisher and target. Each target gets its own state
                                    // instance.
                                    character.RequestAbnormalState<Stun>(new Stun(publisher, character, effect.Value2));
                                }
                            }
                            handler = DoAtPermillage(effect.Value1, HandleStun);
                            break;
                        case PassiveSkillEffectType.Sleep:
                            void HandleSleep()
                            {
                                foreach (BattleCharacter character in characters)
                                {
                                    character.RequestAbnormalState<Sleep>(new Sleep(publisher, character, effect.Value2));
                                }
                            }
                            handler = DoAtPermillage(effect.Value1, HandleSleep);
                            break;
                        case PassiveSkillEffectType.Confusion:
                            void HandleConfusion()
                            {
                                foreach (BattleCharacter character in characters)
                                {
                                    character.RequestAbnormalState<Confusion>(new Confusion(publisher, character, effect.Value2));
                                }
                            }
                            handler = DoAtPermillage(effect.Value1, HandleConfusion);
                            break;
                        case PassiveSkillEffectType.Charm:
                            void HandleCharm()
                            {
                                foreach (BattleCharacter character in characters)
                                {
                                    character.RequestAbnormalState<Charm>(new Charm(publisher, character, effect.Value2));
                                }
                            }
                            handler = DoAtPermillage(effect.Value1, HandleCharm);
                            break;
                        case PassiveSkillEffectType.NoMove:
                            void HandleNoMove()
                            {
                                foreach (BattleCharacter character in characters)
                                {
                                    character.RequestAbnormalState<NoMove>(new NoMove(publisher, character, effect.Value2));
                                }
                            }
                            handler = DoAtPermillage(effect.Value1, HandleNoMove);
                            break;
                        case PassiveSkillEffectType.NoCured:
                            void HandleNoCured()
                            {
                                foreach (BattleCharacter character in characters)
                                {
                                    character.RequestAbnormalState<NoCured>(new NoCured(publisher, character, effect.Value2));
                                }
                            }
                            handler = DoAtPermillage(effect.Value1, HandleNoCured);
                            break;
                        case PassiveSkillEffectType.NoIncreaseSP:
                            void HandleNoIncreaseSP()
                            {
                                foreach (BattleCharacter character in characters)
                                {
                                    character.RequestAbnormalState<NoIncreaseSP>(new NoIncreaseSP(publisher, character, effect.Value2));
                                }
                            }
                            handler = DoAtPermillage(effect.Value1, HandleNoIncreaseSP);
                            break;
                        case PassiveSkillEffectType.NoSkill:
                            void HandleNoSkill()
                            {
                                foreach (BattleCharacter character in characters)
                                {
                                    character.RequestAbnormalState<NoSkill>(new NoSkill(publisher, character, effect.Value2));
                                }
                            }
                            handler = DoAtPermillage(effect.Value1, HandleNoSkill);
                            break;
                        case PassiveSkillEffectType.HPSlip:
                            void HandleHPSlip()
                            {
                                foreach (BattleCharacter character in characters)
                                {
                                    // The slip and bomb states also take Value3 and Value4, passed
                                    // in that order after Value2.
                                    character.RequestAbnormalState<HPSlip>(new HPSlip(publisher, character, effect.Value2, effect.Value3, effect.Value4));
                                }
                            }
                            handler = DoAtPermillage(effect.Value1, HandleHPSlip);
                            break;
                        case PassiveSkillEffectType.Bomb:
                            void HandleBomb()
                            {
                                foreach (BattleCharacter character in characters)
                                {
                                    character.RequestAbnormalState<Bomb>(new Bomb(publisher, character, effect.Value2, effect.Value3, effect.Value4));
                                }
                            }
                            handler = DoAtPermillage(effect.Value1, HandleBomb);
                            break;
                        case PassiveSkillEffectType.SPSlip:
                            void HandleSPSlip()
                            {
                                foreach (BattleCharacter character in characters)
                                {
                                    character.RequestAbnormalState<SPSlip>(new SPSlip(publisher, character, effect.Value2, effect.Value3, effect.Value4));
                                }
                            }
                            handler = DoAtPermillage(effect.Value1, HandleSPSlip);
                            break;
                        case PassiveSkillEffectType.SuperArmor:
                            void HandleSuperArmor()
                            {
                                foreach (BattleCharacter character in characters)
                                {
                                    character.RequestAbnormalState<SuperArmor>(new SuperArmor(publisher, character, effect.Value2));
                                }
                            }
                            handler = DoAtPermillage(effect.Value1, HandleSuperArmor);
                            break;

                        case PassiveSkillEffectType.AbnormalStateResistanceAll:
                            void HandleAbnormalStateResistanceAll()
                            {
                                foreach (BattleCharacter character in characters)
                                {
                                    // Takes only publisher and target, so apart from the chance in
                                    // Value1 no effect values are used.
                                    character.RequestAbnormalState<AbnormalStateResistanceAll>(new AbnormalStateResistanceAll(publisher, character));
                                }
                            }
                            handler = DoAtPermillage(effect.Value1, HandleAbnormalStateResistanceAll);
                            break;
                        case PassiveSkillEffectType.AbnormalStateResistance:
                            void HandleAbnormalStateResistance()
                            {
                                foreach (BattleCharacter character in characters)
                                {
                                    // Value2 is read as the AbnormalState to resist, and that
                                    // state builds its own resistance object from publisher,
                                    // target and Value3.
                                    character.RequestAbnormalState<AbstractEffectiveState>(((AbnormalState)effect.Value2).GetResistanceState(publisher, character, effect.Value3));
                            
                                }
                            }
                            handler = DoAtPermillage(effect.Value1, HandleAbnormalStateResistance);
                            break;

                        case PassiveSkillEffectType.Heal:
                            void HandleHeal()
                            {
                                foreach (BattleCharacter character in characters)
                                {
                                    // Heals a share of the target's max HP given in permille by
                                    // Value2. For example, MaxHp 5000 and Value2 200 gives 5000 *
                                    // 0.2 = 1000, rounded to the nearest int.
                                    int healPoint = Mathf.RoundToInt((int)character.Status.MaxHp.Value * ((float)effect.Value2 / 1000));
                                    character.RequestApplyHeal(publisher,healPoint);
                                }
                            }

                            handler = DoAtPermillage(effect.Value1, HandleHeal);
                            break;


                    }

                    // One roll per effect, not per target. A successful roll applies the effect to
                    // every selected character, even when that set is empty.
                    bool handled = handler != null && handler();

                    if (handled)
                    {
                        // Fires once per successful effect, so a skill with three effects that all
                        // succeed notifies three times, and one where every roll fails notifies
                        // not at all.
                        publisher.OnPassiveSkill.OnNext(skill);
                    }
                }
            }
        }

        private Func<bool> Do(Action action)
        {
            return () =>
            {
                action();
                return true;
            };
        }

        /// <summary>
        /// The returned function rolls each time it is called. Random.Range with int bounds
        /// excludes the upper bound, so the roll is 1 to 1000. Permillage 250 succeeds on rolls 1
        /// to 250, a 25% chance. Zero or negative never succeeds, and 1000 or more always does.
        /// </summary>
        private Func<bool> DoAtPermillage(int permillage, Action action)
        {
            return () =>
            {
                // The 1000 check skips drawing a random number, so guaranteed effects do not
                // advance the random sequence.
                if (permillage == 1000 || UnityEngine.Random.Range(1, 1001) <= permillage)
                {
                    action();
                    return true;
                }
                return false;
            };
        }

        /// <summary>
        /// With ConditionGroup None the skill always passes. A None ConditionKey is not special
        /// here and falls back to the default key selector.
        /// </summary>
        private bool IsPassCondition(IPassiveSkill skill, BattleCharacter publisher, BattleCharacter[] targets)
        {
            if (skill.ConditionGroup == PassiveSkillGroup.None)
            {
                return true;
            }
  
            Func<int, bool> comparator = GetComparator(skill.ConditionValueOperator, skill.ConditionValue);
            Func<BattleCharacter, int> keySelector = GetKeySelector(skill.ConditionKey, skill.ConditionValue);
            IEnumerable<BattleCharacter> characters = GetCharacterByGroup(skill.ConditionGroup, publisher, targets);

            // Counts the characters in the condition group whose key value passes the condition
            // operator against ConditionValue. For example, group Friends, key HP, Smaller 1000
            // counts friends other than the publisher with HP at or below 1000.
            int count = characters
                .Select(keySelector)
                .Where(value => comparator(value))
                .Count();

            // The count is then tested against ConditionCount. In the example above, Larger with
            // ConditionCount 2 passes when at least two such friends exist, and Equals 0 passes
            // when none do.
            Func<int, bool> countComparator = GetComparator(skill.ConditionCountOperator, skill.ConditionCount);

            return countComparator(count);
        }

        /// <summary>
        /// Resolves a group relative to the publisher's side. Groups named with Self include the
        /// publisher, and Friends groups leave it out.
        /// </summary>
        private IEnumerable<BattleCharacter> GetCharacterByGroup(PassiveSkillGroup group, BattleCharacter publisher, BattleCharacter[] targets)
        {
            switch (group)
            {
                case PassiveSkillGroup.Self:
                    return new BattleCharacter[] { publisher };
                case PassiveSkillGroup.Self_Friends:
                    return BattleUtil.GetFriendMS(publisher);
                case PassiveSkillGroup.Self_Friends_Ship:
                    return BattleUtil.GetFriends(publisher);
                case PassiveSkillGroup.Self_Ship:
                    // A missing friendly ship is filtered out, so this yields only the publisher
                    // in that case.
                    return new BattleCharacter[] { publisher, BattleUtil.GetFriendBattleShip(publisher)}.Where(a=>a!= null);
                case PassiveSkillGroup.Friends:
                    // Except also removes duplicates from the friend list, and it compares by the
                    // characters' equality.
                    return BattleUtil.GetFriendMS(publisher).Except(new BattleCharacter[] { publisher });
                case PassiveSkillGroup.Friends_Ship:
                    return BattleUtil.GetFriends(publisher).Except(new BattleCharacter[] { publisher });
                case PassiveSkillGroup.Ship:
                    return new BattleCharacter[] { BattleUtil.GetFriendBattleShip(publisher) }.Where(a => a != null);
                case PassiveSkillGroup.Enemies:
                    return BattleUtil.GetEnemyMS(publisher);
                case PassiveSkillGroup.Enemies_EnemyShip:
                    return BattleUtil.GetEnemies(publisher);
                case PassiveSkillGroup.EnemyShip:
                    return new BattleCharacter[] { BattleUtil.GetEnemyBattleShip(publisher) }.Where(a => a != null);
                case PassiveSkillGroup.Targets:
                    // Returns the caller's targets array unchanged, without filtering.
                    return targets;
                case PassiveSkillGroup.All:
                    return BattleUtil.GetFriends(publisher).Concat(BattleUtil.GetEnemies(publisher));
            }

            // Unknown groups, and None, select nobody.
            return new BattleCharacter[] { };
        }

        /// <summary>
        /// Turns a character into an int so it can be tested by GetComparator. Booleans become 1 or
        /// 0, enums become their numeric value, and fields that only units have read as 0 for other
        /// characters. The value argument is used only by the AbnormalState key.
        /// </summary>
        private Func<BattleCharacter, int> GetKeySelector(PassiveSkillKey key, int value)
        {
            Func<BattleCharacter, int> keySelector = null;

            switch (key)
            {
                case PassiveSkillKey.PilotID:
                    keySelector = character => character.Status.Status.PilotID;
                    break;

                case PassiveSkillKey.PilotSex:
                    keySelector = character => character.Status.Status.PilotSex;
                    break;

                case PassiveSkillKey.PilotSeriesID:
                    keySelector = character => character.Status.Status.PilotSeriesID;
                    break;

                case PassiveSkillKey.CharacterID:
                    keySelector = character => character.Status.ID;
                    break;

                case PassiveSkillKey.CharacterSeriesID:
                    keySelector = character => character.Status.Status.SeriesID;
                    break;

                case PassiveSkillKey.Lv:
                    keySelector = character => (int)character.Status.Status.Lv.Value;
                    break;

                case PassiveSkillKey.Grade:
                    // Characters that are not BattleUnit report grade 0. A condition such as
                    // Larger 1 therefore excludes them.
                    keySelector = character => character is BattleUnit ? (character as BattleUnit).Status.Status.Grade.Value : 0;
                    break;

                case PassiveSkillKey.Rarity:
                    keySelector = character => (int)character.Status.Status.Rarity.Value;
                    break;

                case PassiveSkillKey.BossFlag:
                    // Yields 1 only when the status implements IBoss and its BossFlag is set, and
                    // 0 otherwise.
                    keySelector = character => character.Status.Status is IBoss  && (character.Status.Status as IBoss).BossFlag ? 1 : 0;
                    break;

                case PassiveSkillKey.MAFlag:
                    keySelector = character => character.Status.Status is global::DRADELOR.Model.Unit && (character.Status.Status as global::DRADELOR.Model.Unit).IsMA ? 1 : 0;
                    break;

                case PassiveSkillKey.GroundSuitability:
                    keySelector = character => (int)character.Status.Status.SuitableLand;
                    break;

                case PassiveSkillKey.SpaceSuitability:
                    keySelector = character => (int)character.Status.Status.SuitableSpace;
                    break;

                case PassiveSkillKey.UnderWaterSuitability:
                    keySelector = character => (int)character.Status.Status.SuitableWater;
                    break;

                case PassiveSkillKey.Energy:
                    keySelector = character => character is BattleUnit ? (character as BattleUnit).Status.SP.Value : 0;
                    break;

                case PassiveSkillKey.HP:
                    keySelector = character => (int)character.Status.HP.Value;
                    break;

                case PassiveSkillKey.AbnormalState:
                    // Yields the checked state's own number when the character has it, and 0 when
                    // it does not. With Equals on the same value this selects characters in that
                    // state.
                    keySelector = character => character.Status.AbnormalState.Is((AbnormalState)value) ? value : 0;
                    break;

                case PassiveSkillKey.CurrentBattlePosition:
                    // Non-unit characters always count as Backward.
                    keySelector = character => (int)(character is BattleUnit ? (character as BattleUnit).Status.Position.Value : BattlePosition.Backward);
                    break;

                case PassiveSkillKey.PositionChanging:
                    keySelector = character => (character as BattleUnit)?.Status.PositionChanging.Value == true ? 1 : 0;
                    break;

                // None and unknown keys compare the character ID. For targets, None skips
                // filtering before this runs.
                default:
                    keySelector = character => character.Status.ID;
                    break;
            }

            return keySelector;
        }

        /// <summary>
        /// Both Larger and Smaller include the bound. With targetValue 3, Larger passes 3 and above
        /// and Smaller passes 3 and below.
        /// </summary>
        private Func<int, bool> GetComparator(PassiveSkillOperator operatorType, int targetValue)
        {
            Func<int, bool> comparator = null;

            switch (operatorType)
            {
                case PassiveSkillOperator.Equals:
                    comparator = value => value == targetValue;
                    break;
                case PassiveSkillOperator.Larger:
                    comparator = value => targetValue <= value;
                    break;
                case PassiveSkillOperator.Smaller:
                    comparator = value => value <= targetValue;
                    break;
                // Unknown operators fall back to equality.
                default:
                    comparator = value => value == targetValue;
                    break;
            }

            return comparator;
        }

        /// <summary>
        /// Empties the used record and releases the singleton slot, so the next Instance access can
        /// create a fresh manager unless the application is quitting.
        /// </summary>
        private void OnDestroy()
        {
            foreach (var skills in used.Values)
            {
                skills.Clear();
            }
            used.Clear();

            instance = null;
        }

        /// <summary>
        /// Static so it survives this component's destruction. It stops Instance from creating a
        /// new GameObject while the application shuts down.
        /// </summary>
        private static bool quitting;

        private void OnApplicationQuit()
        {
            quitting = true;
        }
    }
}

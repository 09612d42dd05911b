using System;
using System.Linq;
using DRADELOR.Battle.AI;
using DRADELOR.Model;
using DRADELOR.SkillSystem;
using UniRx;
using UnityEngine;

namespace DRADELOR.Battle
{
    /// <summary>
    /// A unit or ship on the field: its status and AI (both run every frame), the requests that
    /// skills and passive skills make on it, the skills it plays, and a label ("Status") showing
    /// its HP, SP and states as they change.
    /// </summary>
    public abstract class BattleCharacter : MonoBehaviour, ITrackableTarget
    {
        readonly Subject<IPassiveSkill> onPassiveSkill = new Subject<IPassiveSkill>();
        protected readonly Subject<BattleCharacter> onDie = new Subject<BattleCharacter>();
        protected AIFSM ai;
        UILabel label;

        public AbstractBattleCharacterStatus Status { get; private set; }
        public bool IsFriend { get { return Status.IsFriend; } }
        public ITime Time { get { return DefaultTime.Instance; } }
        public Subject<IPassiveSkill> OnPassiveSkill { get { return onPassiveSkill; } }
        public IObservable<BattleCharacter> OnDie { get { return onDie; } }
        public Vector3 TargetPositionXYZ { get { return transform.position + new Vector3(0f, 1f, 0f); } }
        public bool FlipX { get { return !IsFriend; } }
        public float Scale { get { return 1f; } }
        /// <summary>The name in the log, enemies marked as such.</summary>
        public string LogName { get { return (IsFriend ? "" : "enemy ") + name; } }

        public Vector3 GetPosition(TrackingPivot pivot)
        {
            return transform.position + new Vector3(0f, 1f, 0f) * (pivot == TrackingPivot.Top ? 2f : pivot == TrackingPivot.Center ? 1f : 0f);
        }

        /// <summary>Puts the character on the field with its status, then starts its AI.</summary>
        protected void Install(AbstractBattleCharacterStatus status, AIFSM ai)
        {
            if (this.ai != null) this.ai.Dispose();
            Status = status;
            this.ai = ai;
            if (label == null)
            {
                label = new GameObject("Status").AddComponent<UILabel>();
                label.transform.SetParent(transform, false);
            }
            status.OnInstall(this);
            ai.StartFSM();
        }

        protected virtual void Update()
        {
            if (Status == null) return;
            Status.OnUpdate();
            ai.UpdateState();
        }

        void LateUpdate()
        {
            if (Status == null) return;
            var states = string.Join(", ", Status.IsBuff.Where(p => p.Value.Value).Select(p => p.Key + " up")
                .Concat(Status.IsDebuff.Where(p => p.Value.Value).Select(p => p.Key + " down"))
                .Concat(Status.AbnormalState.States.Select(s => s.ToString())));
            label.text = string.Format("{0}  HP {1}/{2}{3}{4}", Status.Status.Name, (int)Status.HP.Value, (int)Status.MaxHp.Value,
                ExtraText(), states.Length == 0 ? "" : "  [" + states + "]");
        }

        /// <summary>What the label shows after HP (SP, charge, line).</summary>
        protected abstract string ExtraText();

        protected abstract string GetSkillPrefabName(int skillId);

        public void DoApplyBuff(BattleCharacter user, CharacterParam param, BuffOperation operation, int value, int duration)
        {
            if (!Status.IsDead.Value) Status.ApplyBuff(new Buff(param, operation, value, duration));
        }

        /// <summary>False when the state was refused (dead target, or a resistance).</summary>
        public bool RequestAbnormalState<T>(T state) where T : AbstractEffectiveState
        {
            return !Status.IsDead.Value && Status.AbnormalState.Add(state);
        }

        public bool RequestApplyHeal(BattleCharacter user, int value)
        {
            return !Status.IsDead.Value && Status.AbnormalState.CanCured() && Status.ApplyHeal(user, value);
        }

        /// <summary>Takes a hit (a miss changes nothing); true when a shield took it, which none does: the guard
        /// (AvoidApplyDamage) keeps a hit off before it comes here, as a miss.</summary>
        public bool RequestApplyDamage(BattleCharacter user, int damage, bool hit, bool critical, WeaponType weaponType)
        {
            if (!hit || Status.IsDead.Value) return false;
            Status.AbnormalState.OnDamaged();
            if (Status.ApplyDamage(user, damage)) Debug.Log(LogName + " was defeated by " + (user != null ? user.LogName : "?"));
            return false;
        }

        /// <summary>The special skill, or null when it cannot be used now (SP or charge, states).</summary>
        public Skill DoSpecialSkill(int skillId, bool ignoreCharge)
        {
            if (Status.UseSpecialSkill(ignoreCharge)) return PlaySkill(skillId, true);
            Debug.Log(LogName + ": special skill not ready");
            return null;
        }

        /// <summary>Plays one of the character's skills from its prefab at the living friends and enemies.</summary>
        protected Skill PlaySkill(int skillId, bool isSpecial)
        {
            var prefab = Resources.Load<GameObject>("PrefabSkill/" + GetSkillPrefabName(skillId));
            var skill = Instantiate(prefab, transform).GetComponent<Skill>();
            skill.Play(skillId, isSpecial, gameObject, BattleUtil.GetFriends(this).Select(c => c.gameObject).ToList(),
                BattleUtil.GetEnemies(this).Select(c => c.gameObject).ToList(), isSpecial, Time);
            skill.OnSkillEnd.Take(1).Subscribe(_ => Destroy(skill.gameObject)).AddTo(this);
            if (isSpecial) Debug.Log(LogName + " uses " + prefab.name);
            return skill;
        }

        protected virtual void OnDestroy()
        {
            if (ai != null) ai.Dispose();
            onPassiveSkill.Dispose();
            onDie.Dispose();
        }
    }
}

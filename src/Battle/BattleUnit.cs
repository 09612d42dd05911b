using System;
using DRADELOR.Battle.AI.Unit;
using DRADELOR.SkillSystem;
using UniRx;
using UnityEngine;

namespace DRADELOR.Battle
{
    /// <summary>
    /// A unit on the field. It stands in its line (the front line nearer the enemy) and walks back
    /// there after a knockback or a change of line, unless a state holds it.
    /// </summary>
    public class BattleUnit : BattleCharacter
    {
        const float ChipSize = 0.25f;
        readonly Subject<UniRx.Unit> onRequestSpecialAttack = new Subject<UniRx.Unit>();

        public new BattleUnitStatus Status { get { return (BattleUnitStatus)base.Status; } }
        public IObservable<UniRx.Unit> OnRequestSpecialAttack { get { return onRequestSpecialAttack; } }

        public void Initialize(BattleUnitStatus status, AbstractUnitAIFSM ai)
        {
            gameObject.SetActive(true);
            status.MoveSpeed = status.DefaultSpeed;
            Install(status, ai);
            transform.position = SlotPosition();
        }

        Vector3 SlotPosition()
        {
            var x = Status.Position.Value == BattlePosition.Forward ? 2f : 4f;
            return new Vector3(IsFriend ? -x : x, (Status.Order - 3) * 1.5f, 0f);
        }

        protected override void Update()
        {
            base.Update();
            if (Status == null || Status.IsDead.Value) return;
            var slot = SlotPosition();
            if (Status.AbnormalState.CanMove())
                transform.position = BattleUtil.MoveTowards(transform.position, slot, Status.MoveSpeed * Time.deltaTime);
            Status.positionChanging.Value = transform.position != slot;
        }

        protected override string ExtraText()
        {
            return string.Format("  SP {0}  {1}", Status.SP.Value, Status.Position.Value);
        }

        public void RequestSpecialSkill()
        {
            onRequestSpecialAttack.OnNext(UniRx.Unit.Default);
        }

        protected override string GetSkillPrefabName(int skillId)
        {
            return Master.MSSkill.Get(Status.Status.ID, skillId).prefab_name;
        }

        public void RequestAttack(int skillId, out Skill skill)
        {
            skill = skillId == 0 ? null : PlaySkill(skillId, false);
        }

        /// <summary>Pushes the unit away from the attacker by the type's distance; false when it holds.</summary>
        public bool RequestKnockBack(KnockbackRequest request)
        {
            if (Status.IsDead.Value || !Status.AbnormalState.CanKnockBack()) return false;
            transform.position += new Vector3((IsFriend ? -1f : 1f) * request.type.GetDistance() * ChipSize, 0f, 0f);
            return true;
        }

        public void DoDie()
        {
            onDie.OnNext(this);
        }
    }
}

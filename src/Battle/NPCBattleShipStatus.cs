/*
 * Tracks special points for a ship whose Status is an EnemyShip, gating and spending the special
 * skill on a full bar, and supplies the base class with an endless stream of skill IDs. Each ID is
 * drawn from the override enumerator when one has been set, otherwise from the default
 * first-then-loop list. An ID the ship does not own is replaced by its Normal skill's ID, or 0 if
 * it has none.
 */
using System.Collections.Generic;
using System.Linq;
using DRADELOR.Model;
using DRADELOR.SkillSystem;
using UniRx;

namespace DRADELOR.Battle
{
    /// <summary>
    /// 噪频母舰状态。
    /// </summary>
    public class NPCBattleShipStatus : AbstractBattleShipStatus
    {
        public NPCBattleShipStatus(Ship status, bool isFriend)
            : base(status, isFriend)
        {
            SP = sp.ToReadOnlyReactiveProperty();
        }

        public new EnemyShip Status
        {
            get { return (EnemyShip) base.Status; }
        }

        public ReadOnlyReactiveProperty<int> SP { get; private set; }
        private readonly ReactiveProperty<int> sp = new ReactiveProperty<int>();

        private IEnumerator<int> overrideEnumerator;

        public void AddSp(int value)
        {
            // Keeps SP within 0 to MaxSP: with a MaxSP of 100, adding 30 to 80 stores 100, and a
            // negative value cannot push it below 0.
            sp.Value = UnityEngine.Mathf.Clamp(sp.Value + value, 0, Constants.MaxSP);
        }

        public override bool CanUseSpecialSkill(bool ignoreCharge)
        {
            // ignoreCharge skips only the full-bar check; the base conditions still apply.
            return (ignoreCharge || sp.Value == Constants.MaxSP)
                   && base.CanUseSpecialSkill(ignoreCharge);
        }

        public override bool UseSpecialSkill(bool ignoreCharge)
        {
            if (CanUseSpecialSkill(ignoreCharge))
            {
                if (!ignoreCharge)
                {
                    // SP is emptied only when the charge was actually required.
                    sp.Value = 0;
                }

                return true;
            }

            return false;
        }

        protected override IEnumerator<int> GetSkillEnumerator()
        {
            // SingleOrDefault throws if the ship lists more than one Normal skill.
            var normal = Status.SkillList.SingleOrDefault(s => s.SpecialType == SkillSpecialType.Normal);
            var defaultEnumerator = BattleUtil.ConcatSkillLoopList(Status.AttackSkillListFirst, Status.AttackSkillListLoop);

            while (true)
            {
                // Checked on every pass, so an override takes effect at the next requested skill
                // while the default enumerator keeps its position.
                var enumerator = overrideEnumerator ?? defaultEnumerator;
                enumerator.MoveNext();
                var skill_id = enumerator.Current;

                if (Status.SkillList.Any(skill => skill.SkillID == skill_id))
                {
                    yield return skill_id;
                    continue;
                }

                // Fallback when the listed ID is not among the ship's skills.
                yield return normal == null ? 0 : normal.SkillID;
            }
        }

        /// <summary>
        /// 覆盖敌方的技能发动列表
        /// </summary>
        public void OverrideSkillList(int[] first, int[] loop)
        {
            overrideEnumerator = BattleUtil.ConcatSkillLoopList(first, loop);
        }

        /// <summary>
        /// 覆盖敌方的技能发动列表
        /// </summary>
        public void OverrideSkillList(int[] all)
        {
            overrideEnumerator = BattleUtil.AsInfinityEnumerator(all);
        }

        public override void Dispose()
        {
            base.Dispose();
            SP.Dispose();
            sp.Dispose();
        }
    }
}

/*
 * SP sits in a private reactive property that only AddSp and UseSpecialSkill change, and others
 * watch it through the read-only SP. positionChanging is set from elsewhere in the assembly and
 * watched through PositionChanging. CanUseSpecialSkill adds the full-SP rule to the base check,
 * and the skill enumerator cycles over normal skills only.
 */
using System.Collections.Generic;
using System.Linq;
using DRADELOR.SkillSystem;
using UniRx;
using UnityEngine;

namespace DRADELOR.Battle
{
    /// <summary>
    /// The battle status of a unit: its order in the deck (1 to 5), its line, and SP (0 to 100),
    /// which its attacks fill and its special skill uses up. Its normal skills take turns.
    /// </summary>
    public class BattleUnitStatus : AbstractBattleCharacterStatus
    {
        readonly ReactiveProperty<int> sp = new ReactiveProperty<int>();
        /// <summary>
        /// Internal, so other code in this assembly can set it; outside code sees only
        /// PositionChanging.
        /// </summary>
        internal readonly ReactiveProperty<bool> positionChanging = new ReactiveProperty<bool>();

        public BattleUnitStatus(Model.Unit status, bool isFriend, int order)
            : base(status, isFriend)
        {
            Order = order;
            Position = new ReactiveProperty<BattlePosition>(BattlePosition.Forward);
            SP = sp.ToReadOnlyReactiveProperty();
            PositionChanging = positionChanging.ToReadOnlyReactiveProperty();
        }

        public new Model.Unit Status
        {
            get { return (Model.Unit)base.Status; }
        }

        public int Order { get; private set; }
        public ReactiveProperty<BattlePosition> Position { get; private set; }
        public ReadOnlyReactiveProperty<bool> PositionChanging { get; private set; }
        public ReadOnlyReactiveProperty<int> SP { get; private set; }

        public void AddSp(int value)
        {
            // Example: SP 90 plus 20 stops at MaxSP, and a loss bigger than the current SP, as
            // from SPSlip, stops at 0.
            sp.Value = Mathf.Clamp(sp.Value + value, 0, Constants.MaxSP);
        }

        public override bool CanUseSpecialSkill(bool ignoreCharge)
        {
            return (ignoreCharge || sp.Value == Constants.MaxSP) && base.CanUseSpecialSkill(ignoreCharge);
        }

        public override bool UseSpecialSkill(bool ignoreCharge)
        {
            if (!CanUseSpecialSkill(ignoreCharge))
            {
                return false;
            }
            if (!ignoreCharge)
            {
                // A use with ignoreCharge leaves SP as it was.
                sp.Value = 0;
            }
            return true;
        }

        protected override IEnumerator<int> GetSkillEnumerator()
        {
            // The IDs are taken once, when the enumerator is made, and special skills are left
            // out.
            return BattleUtil.AsInfinityEnumerator(Status.SkillList.Where(s => s.SpecialType == SkillSpecialType.Normal).Select(s => s.SkillID).ToArray());
        }

        public override void Dispose()
        {
            base.Dispose();
            // The read-only wrappers are disposed before the properties they read.
            SP.Dispose();
            PositionChanging.Dispose();
            sp.Dispose();
            positionChanging.Dispose();
            Position.Dispose();
        }
    }
}

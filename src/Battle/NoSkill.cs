namespace DRADELOR.Battle
{
    /// <summary>Its target cannot use its special skill while it lasts.</summary>
    public class NoSkill : AbstractEffectiveState
    {
        public NoSkill(BattleCharacter user, BattleCharacter target, int seconds) : base(user, target, seconds)
        {
        }

        public override AbnormalState? Kind { get { return AbnormalState.NoSkill; } }
        public override bool CanUseSpecialSkill { get { return false; } }
    }
}

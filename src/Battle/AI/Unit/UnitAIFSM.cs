namespace DRADELOR.Battle.AI.Unit
{
    /// <summary>The AI of the units of a quest battle, friend and enemy.</summary>
    public class UnitAIFSM : AbstractUnitAIFSM
    {
        public UnitAIFSM(BattleUnit unit) : base(unit)
        {
        }
    }
}

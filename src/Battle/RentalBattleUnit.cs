namespace DRADELOR.Battle
{
    /// <summary>A friend's unit lent for the battle: skills do not damage it.</summary>
    public class RentalBattleUnit : BattleUnit
    {
    }
}

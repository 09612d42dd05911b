namespace DRADELOR.Battle
{
    /// <summary>The line a unit fights in: the front line is nearer the enemy.</summary>
    public enum BattlePosition
    {
        Forward,
        Backward,
    }
}

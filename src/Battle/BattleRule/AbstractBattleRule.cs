namespace DRADELOR.Battle.BattleRule {
    /// <summary>The rule an IBattleStrategy builds for one battle; the slice calls nothing on it.</summary>
    public abstract class AbstractBattleRule {
    }
}

namespace DRADELOR.DebugEx.Model {
    /// <summary>A battle's log (IBattleStrategy.GetBattleLog); the slice reads nothing of it.</summary>
    public class Log {
    }
}

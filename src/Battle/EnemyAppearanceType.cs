namespace DRADELOR.Battle {
    /// <summary>How an enemy enters the battle (IAppearanceSelectable); the slice names no kind.</summary>
    public enum EnemyAppearanceType {
    }
}

namespace DRADELOR.BattlePreparation.UI {
    /// <summary>A unit chosen in a party formation (IPartyFormation); the slice reads nothing of it.</summary>
    public class UnitSelection {
    }
}

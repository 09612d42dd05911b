/*
 * Describes an enemy appearance as a type paired with an integer value.
 */
namespace DRADELOR.Battle {

    public interface IAppearanceSelectable {
        EnemyAppearanceType AppearanceType { get; }
        int AppearanceValue { get; }
    }

}

/*
 * Gacha menu focus sets: unit, normal and event; unit and normal; or all.
 */
namespace DRADELOR.Gacha {

    public enum FocusMenuType {
        UnitNormalEvent,
        UnitAndNormal,
        ALL,
    }

}

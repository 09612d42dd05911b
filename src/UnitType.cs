/*
 * Unit roles numbered 1 to 6, with NONE as 0.
 */
namespace DRADELOR {
    public enum UnitType {
        NONE         = 0,
        ATTACK       = 1,
        DEFFENCE     = 2,
        SUPPORT      = 3,
        RECOVER      = 4,
        INTERFERENCE = 5,
        OMNIPOTENT   = 6,
    }
}

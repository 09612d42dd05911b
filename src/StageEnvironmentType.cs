/*
 * The setting a stage takes place in, numbered 0 to 3.
 */
namespace DRADELOR {
    public enum StageEnvironmentType {
        Default    = 0,
        Underwater = 1,
        Space      = 2,
        Ground     = 3,
    }
}

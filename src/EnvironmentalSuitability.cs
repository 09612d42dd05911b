/*
 * Grades of environmental suitability, where zero is Impossible.
 */
namespace DRADELOR {
    public enum EnvironmentalSuitability {
        Impossible = 0,
        Good       = 1,
        Normal     = 2,
        Bad        = 3,
    }
}

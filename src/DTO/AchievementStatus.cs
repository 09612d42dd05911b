/*
 * An enum with no declared values, so only 0 exists.
 */
namespace DRADELOR.DTO {
    public enum AchievementStatus {
    }
}

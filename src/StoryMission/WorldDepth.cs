/*
 * Story world depth levels with values 10, 20 and 30.
 */
namespace DRADELOR.StoryMission {
    public enum WorldDepth {
        FIRST = 10,
        SECOND = 20,
        THIRD = 30,
    }
}

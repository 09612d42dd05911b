/*
 * Story difficulty filter: normal, hard or both.
 */
namespace DRADELOR.Master {

    public enum STORY_DIFFICULTY_FILTER_TYPE {

        NORMAL, HARD, BOTH

    }

}

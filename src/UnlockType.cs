/*
 * Unlockable features numbered 1 to 15 with NONE as 0, covering achievements, unit and ship
 * growth, rental, quests, pilots, items, shop, arena and the guide.
 */
namespace DRADELOR {
    public enum UnlockType {
        NONE                 = 0,
        TOTAL_ACHIEVEMENT    = 1,
        MS_UNLOCK            = 2,
        MS_GRADE_UP          = 3,
        BATTLE_LEADER_RENTAL = 4,
        STORY_QUEST          = 5,
        EVENT_QUEST          = 6,
        MS_EVOLVE            = 7,
        PILOT_CHANGE         = 8,
        SHIP_EVOLVE          = 9,
        DAILY_QUEST          = 10,
        EXP_ITEM             = 11,
        SHOP_TOP             = 12,
        ARENA_TOP            = 13,
        PILOT_UNION          = 14,
        GUIDE                = 15,
    }
}

namespace DRADELOR {
    /// <summary>
    /// Kind of quest; the numbers are the master data's quest_mode values.
    /// </summary>
    public enum QuestMissionMode {
        NORMAL_MISSION = 0,
        NORMAL_STORY   = 1,
        HARD_STORY     = 2,
        DAILY_MISSION  = 3,
        EVENT_MISSION  = 4,
    }
}

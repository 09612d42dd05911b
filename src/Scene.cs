namespace DRADELOR {
    /// <summary>
    /// The game's scenes; each name is the name its scene is loaded by.
    /// </summary>
    public enum Scene {
        Title,
        MyPage,
        Shop,
        Gacha,
        GachaResult,
        UnitGachaEffect,
        NormalGachaEffect,
        FriendTop,
        MissionMap,
        StoryMission,
        EventQuest,
        Battle,
        Arena,
        UnitTraining,
        Inventory,
        PilotTraining,
    }
}

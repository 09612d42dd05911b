/*
 * Enumerates the properties named for passive skills: pilot and character traits, level, grade,
 * rarity, flags, suitabilities, energy, HP, state and battle position.
 */
namespace DRADELOR {
    public enum PassiveSkillKey {
        None,
        PilotID,
        PilotSex,
        PilotSeriesID,
        CharacterID,
        CharacterSeriesID,
        Lv,
        Grade,
        Rarity,
        BossFlag,
        MAFlag,
        GroundSuitability,
        SpaceSuitability,
        UnderWaterSuitability,
        Energy,
        HP,
        AbnormalState,
        CurrentBattlePosition,
        PositionChanging,
    }
}

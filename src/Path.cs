/*
 * Builds resource path strings by joining a fixed folder prefix with an id, a name or an enum's
 * text. Nothing checks that the asset exists; callers load whatever the string names. Ids are
 * written in decimal without padding.
 */
namespace DRADELOR {
    /// <summary>
    /// Paths of the game's assets, by kind and id.
    /// </summary>
    public static class Path {
        public static string ToUnit(int msId) { return "PrefabUnit/" + msId; }
        public static string ToGachaOperatorTexture(int operatorId) { return "TextureGachaOperator/" + operatorId; }
        public static string ToItemIconTexture(int id) { return "TextureIcon/Item/" + id; }
        public static string ToPartsIconTexture(int id) { return "TextureIcon/Parts/" + id; }
        public static string ToPilotIconTexture(int id) { return "TextureIcon/Pilot/" + id; }
        public static string ToShipIconTexture(int id) { return "TextureIcon/Ship/" + id; }
        public static string ToSkillIconTexture(int id) { return "TextureIcon/Skill/" + id; }
        public static string ToUnitIconTexture(int id) { return "TextureIcon/Unit/" + id; }
        /// <summary>One logo for a set of series, named by their ids.</summary>
        public static string ToSeriesLogoTexture(int[] seriesIds) { return "TextureSeriesLogo/" + string.Join("_", seriesIds); }
        public static string ToPilotCutInTexture(int pilotId) { return "TexturePilotCutIn/" + pilotId; }
        /// <summary>
        /// Type and id are joined by an underscore, so (2, 15) gives "TextureMissionBoss/2_15".
        /// </summary>
        public static string ToMissionBossImage(int resourceType, int resourceId) { return "TextureMissionBoss/" + resourceType + "_" + resourceId; }
        /// <summary>
        /// There is no separator before the number, so area 3 gives
        /// "TextureMissionMap/Background3".
        /// </summary>
        public static string ToMissionMapBackground(int areaType) { return "TextureMissionMap/Background" + areaType; }
        public static string ToMissionMapStageObjectTexture(int backgroundId) { return "TextureMissionMap/StageObject" + backgroundId; }
        public static string ToMissionMapSymbolObject(int symbolId) { return "PrefabMissionMap/Symbol" + symbolId; }
        /// <summary>
        /// Appends the enum member's name as text, not its number.
        /// </summary>
        public static string ToAnimationObject(MissionMap.AnimationObjectType type) { return "Prefabs/MissionMap/AnimationObject/" + type; }
        /// <summary>Normal and hard stages of one place have their own pictures.</summary>
        public static string ToStoryMissionSceneTexture(int seriesId, int order, bool isNormal) { return "TextureStoryMission/" + seriesId + "_" + order + (isNormal ? "" : "_hard"); }
        public static string ToHowToPlayTexture(string name) { return "TextureHowToPlay/" + name; }
        public static string ToEventItem(string name) { return "TextureEvent/" + name; }
    }
}

/*
 * Eight stage kinds numbered 0 to 7: ground, then air, underwater and space each with or without
 * ground, then arena.
 */
namespace DRADELOR {
    /// <summary>Stage kind of a quest (Master.Quest.stage_type).</summary>
    public enum StageType {
        Ground                  = 0,
        AirWithGround           = 1,
        AirWithoutGround        = 2,
        UnderwaterWithGround    = 3,
        UnderwaterWithoutGround = 4,
        SpaceWithGround         = 5,
        SpaceWithoutGround      = 6,
        Arena                   = 7,
    }
}

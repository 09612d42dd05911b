/*
 * How a wave ends: mission or wave clear, three failure causes, or retire; IBattleStrategy.Lose
 * receives this value.
 */
namespace DRADELOR {
    public enum WaveResult {
        MissionClear             = 0,
        WaveClear                = 1,
        FailureByTotalDestructed = 2,
        FailureByShipDestructed  = 3,
        FailureByTimeUp          = 4,
        Retire                   = 5,
    }
}

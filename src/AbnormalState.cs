/*
 * Kinds of abnormal state; HPSlip and SPSlip report theirs through Kind.
 */
namespace DRADELOR {
    public enum AbnormalState {
        Stun,
        Sleep,
        Confusion,
        Charm,
        NoMove,
        NoCured,
        NoIncreaseSP,
        NoSkill,
        Bomb,
        HPSlip,
        SPSlip,
    }
}

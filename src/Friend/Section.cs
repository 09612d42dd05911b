/*
 * Friend screen sections, numbered from 1: top and battle.
 */
namespace DRADELOR.Friend {
    public enum Section {
        FriendTop    = 1,
        FriendBattle = 2,
    }
}

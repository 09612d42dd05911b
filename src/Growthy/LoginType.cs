/*
 * Login method: guest as 0, LINE as 1.
 */
namespace DRADELOR.Growthy {

    public enum LoginType {
        GUEST = 0,
        LINE = 1,
    }

}

/*
 * Tip categories: Tutorial is 1, so Loading takes 2.
 */
namespace DRADELOR.Master {

    public enum TipsType {
        Tutorial = 1,
        Loading
    }

}

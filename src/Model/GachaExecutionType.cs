/*
 * Whether a gacha is drawn singly or sequentially.
 */
namespace DRADELOR.Model {
    public enum GachaExecutionType {
        SINGLE,
        SEQUENTIAL
    }

}

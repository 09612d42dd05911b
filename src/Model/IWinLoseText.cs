/*
 * Messages for one-, two- and three-star results.
 */
namespace DRADELOR.Model {
    public interface IWinLoseText {
        string star1Msg { get; }
        string star2Msg { get; }
        string star3Msg { get; }
    }
}

/*
 * Callbacks for a reward presenter, on entering and on going back with a state.
 */
namespace DRADELOR.Reward {
	public interface IRewardPresenterHandler{
		void OnEntered();
		void OnBacked(int backState);
	}
}

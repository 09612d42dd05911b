/*
 * Store-review flag handling: query it, create it, remove it, and switch to the store.
 */
namespace DRADELOR.Common {
    public interface IStoreReviewServiceComponent {
        bool ShouldShowStoreReviewPopup();
        void RemoveStoreReviewFlag();
        void CreateStoreReviewFlag();
        void ChangeToStore();
    }
}

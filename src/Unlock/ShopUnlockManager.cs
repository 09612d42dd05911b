using UniRx;
using UnityEngine;
using DRADELOR.UI;

namespace DRADELOR.Unlock {
    /// <summary>
    /// On entering the shop, tells the player the shop has opened when its guide is still due
    /// (the arena shop's is the arena's).
    /// </summary>
    public class ShopUnlockManager : MonoBehaviour {
        public void Init() {
            var unlock = Shop.ShopPresenter.shopType == ShopType.ARENA ? UnlockType.ARENA_TOP : UnlockType.SHOP_TOP;
            if (!unlock.IsNeedToGuide()) return;
            var popup = AlertPopup.Create().SetMessage(unlock.UnlockMessage());
            Observable.Merge(popup.OnYes, popup.OnClose).Subscribe(_ => UIPopup.Pop()).AddTo(this);
            UIPopup.Push(popup);
        }
    }
}

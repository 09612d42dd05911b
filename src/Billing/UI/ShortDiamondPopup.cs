/*
 * Create builds the popup from its prefab, sets the message and wires both buttons, but does not
 * push it. Both subscriptions end with the popup. The purchase button pops the popup before
 * finding the scene's HeaderCurrencyPresenter and opening the diamond shop.
 */
using DRADELOR.UI;
using UniRx;
using UnityEngine;

namespace DRADELOR.Billing.UI {
    /// <summary>Says there are too few diamonds; its purchase button opens the diamond shop.</summary>
    public class ShortDiamondPopup : UIPopup {
        [SerializeField] UILabel messageLabel;
        [SerializeField] UIButton purchaseButton;
        [SerializeField] UIButton closeButton;

        public static ShortDiamondPopup Create(Transform parent) {
            var popup = UIUtils.MakePrefab(Assets.Load<GameObject>("Prefabs/UI/Billing/ShortDiamondPopup"), parent).GetComponent<ShortDiamondPopup>();
            popup.messageLabel.text = Localization.Get("lbl_billing_shortdiamond");
            popup.closeButton.OnClickAsObservable().Subscribe(_ => Pop()).AddTo(popup);
            popup.purchaseButton.OnClickAsObservable().Subscribe(_ => {
                Pop();
                FindObjectOfType<HeaderCurrencyPresenter>().OpenDiamondShop();
            }).AddTo(popup);
            return popup;
        }
    }
}

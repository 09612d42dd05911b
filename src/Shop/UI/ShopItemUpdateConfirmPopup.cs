/*
 * Builds a confirmation popup that shows the price of refreshing shop items next to the player's
 * live balance in the chosen currency. Create loads and instantiates the prefab, parents it under
 * the UI camera and calls Init. Init picks the icons and balance stream for the currency and wires
 * the cancel button. Callers subscribe to OnPositiveClicked to act on confirmation.
 */
using UniRx;
using System;
using DRADELOR.UI;
using UnityEngine;
using DRADELOR.Model;

namespace DRADELOR.Shop.UI
{
    public class ShopItemUpdateConfirmPopup : UIPopup
    {
        [SerializeField]
        private UILabel TopDiaStockLabel;

        [SerializeField]
        private UILabel PriceLabel;

        [SerializeField]
        private UISprite stockCurrencyIcon;

        [SerializeField]
        private UISprite CurrencyIcon;

        [SerializeField]
        private UIButton positiveBtn;

        [SerializeField]
        private UIButton negativeBtn;

        public static ShopItemUpdateConfirmPopup Create(ResourceType RefreshResourceType, int Price)
        {
            var assetPath = "Prefabs/UI/Shop/ShopReloadPopup";

            /** 実体生成 */
            var gameObject = UnityEngine.Object.Instantiate(
                Assets.Load<GameObject>(assetPath)
                );

            /** カメラ配下に設置 */
            gameObject.transform.SetParent(GameObject.Find("UI Root/Camera").transform, false);
            gameObject.transform.localScale = Vector3.one;

            var popup = gameObject.GetComponent<ShopItemUpdateConfirmPopup>();

            /** フック打ち込み */
            popup.Init(
                RefreshResourceType,
                Price
                );

            return popup;
        }

        /// <summary>
        /// Each get returns the positive button's click stream. Nothing here closes the popup on
        /// confirm, so the subscriber decides what happens next.
        /// </summary>
        public IObservable<UniRx.Unit> OnPositiveClicked
        {
            get { return positiveBtn.OnClickAsObservable();}
        }

        public void Init(
            ResourceType RefreshResourceType,
            int Price
            )
        {
            string TitleText = null;
            IObservable<int> balance = null;
            switch (RefreshResourceType)
            {
                // Diamond shares its branch with default, so any ResourceType other than Coin,
                // ArenaPoint or EXPoint shows diamond icons and the diamond balance.
                case ResourceType.Diamond :
                default:
                    TitleText = Localization.Get("lbl_common_diamond");
                    CurrencyIcon.spriteName = "IconRuby";
                    stockCurrencyIcon.spriteName = "IconRuby";
                    balance = LocalUser.Instance.Diamond.Total.AsObservable();
                    break;
                case ResourceType.Coin:
                    TitleText = Localization.Get("lbl_common_coin");
                    CurrencyIcon.spriteName = "IconCoin";
                    stockCurrencyIcon.spriteName = "IconCoin";
                    balance = LocalUser.Instance.Coin.Total.AsObservable();
                    break;
                case ResourceType.ArenaPoint:
                    TitleText = Localization.Get("lbl_junk_apoint");
                    CurrencyIcon.spriteName = "ArenaPoint";
                    stockCurrencyIcon.spriteName = "ArenaPoint";
                    balance = LocalUser.Instance.UserArena.ArenaPoint.AsObservable();
                    break;
                case ResourceType.EXPoint:
                    TitleText = Localization.Get("lbl_expt_resource");
                    CurrencyIcon.spriteName = "ImgIconExPoint";
                    stockCurrencyIcon.spriteName = "ImgIconExPoint";
                    balance = LocalUser.Instance.ExPoint.Total.AsObservable();
                    break;
            }
            // The stock label is rewritten for each value the balance stream emits, so it follows
            // changes while the popup is open. AddTo(this) disposes the subscription when this
            // component's GameObject is destroyed.
            balance
            .Subscribe(possession =>
                {
                    TopDiaStockLabel.text = string.Format("{0}", possession);
                })
            .AddTo(this);
            // The price is shown as a plain integer with no grouping, e.g. 1500 becomes "1500".
            PriceLabel.text = string.Format("{0}", Price);

            negativeBtn.OnClickAsObservable()
            .Subscribe(_ => 
                {
                    // Cancel closes by popping one popup through UIPopup.Pop(1) and emits nothing
                    // on OnPositiveClicked.
                    UIPopup.Pop(1);
                })
            .AddTo(this);
        }
    }
}

/*
 * Create makes the popup and SetShopItem fills it: the labels, the currency sprite, which shop
 * button shows, and two live subscriptions. One writes the balance into stockLabel and the other
 * switches purchaseBtn with the item's HaveEnough. The click streams only expose the buttons, so
 * whoever subscribes decides what they do. SetShopItem may be called again on the same popup.
 */
using System;
using DRADELOR.Model;
using DRADELOR.UI;
using UniRx;
using UnityEngine;

namespace DRADELOR.Shop.UI {
    /// <summary>
    /// Asks to buy one shop item: its icon, name and price, and the balance of the currency it is
    /// paid with. The purchase button is on only while that balance is enough; the coin or diamond
    /// shop button (whichever the price is in) opens that shop.
    /// </summary>
    public class ShopPurchasePopup : UIPopup {
        [SerializeField] RewardIconParent itemIcon;
        [SerializeField] UILabel itemNameLabel;
        [SerializeField] UILabel priceLabel;
        [SerializeField] UILabel stockLabel;
        [SerializeField] UISprite currencyIcon;
        [SerializeField] UIButton purchaseBtn;
        [SerializeField] UIButton negativeBtn;
        [SerializeField] UIButton coinShopBtn;
        [SerializeField] UIButton diaShopBtn;

        ShopItem item;
        IDisposable balance;

        public static ShopPurchasePopup Create() {
            // Loads the prefab and parents the copy under the object at UI Root/Camera, so that
            // object must exist when this runs.
            return UIUtils.MakePrefab(Assets.Load<GameObject>("Prefabs/UI/Shop/ShopPurchasePopup"), GameObject.Find("UI Root/Camera").transform).GetComponent<ShopPurchasePopup>();
        }

        public IObservable<ShopItem> OnPurchaseClicked {
            // The item is read when the button is clicked, not when this is subscribed, so a later
            // SetShopItem changes what is reported.
            get { return purchaseBtn.OnClickAsObservable().Select(_ => item); }
        }

        public IObservable<UniRx.Unit> OnCoinShopClicked {
            get { return coinShopBtn.OnClickAsObservable(); }
        }

        public IObservable<UniRx.Unit> OnDiaShopClicked {
            get { return diaShopBtn.OnClickAsObservable(); }
        }

        public IObservable<UniRx.Unit> OnNegativeClicked {
            get { return negativeBtn.OnClickAsObservable(); }
        }

        public void SetShopItem(ShopItem shopItem) {
            item = shopItem;
            itemIcon.SetReward(item.ResourcePair, true);
            itemNameLabel.text = item.ItemName;
            priceLabel.text = item.Price.ToString();
            var type = item.PaymentResourceType;
            // Any payment type other than Coin, Diamond or ArenaPoint falls through to the ExPoint
            // sprite, matching the stream chosen below.
            currencyIcon.spriteName = type == ResourceType.Coin ? "IconCoin" : type == ResourceType.Diamond ? "IconRuby" : type == ResourceType.ArenaPoint ? "ArenaPoint" : "ImgIconExPoint";
            coinShopBtn.gameObject.SetActive(type == ResourceType.Coin);
            diaShopBtn.gameObject.SetActive(type == ResourceType.Diamond);
            var user = LocalUser.Instance;
            IObservable<int> stock = type == ResourceType.Coin ? user.Coin.Total : type == ResourceType.Diamond ? user.Diamond.Total
                : type == ResourceType.ArenaPoint ? user.UserArena.ArenaPoint : (IObservable<int>)user.ExPoint.Total;
            // Disposing the previous item's subscriptions stops its balance from overwriting the
            // label and its HaveEnough from toggling the button. AddTo ends the new ones when the
            // popup is destroyed.
            if (balance != null) balance.Dispose();
            balance = new CompositeDisposable(
                stock.Subscribe(amount => stockLabel.text = amount.ToString()),
                item.HaveEnough.Subscribe(enough => purchaseBtn.isEnabled = enough)).AddTo(this);
        }
    }
}

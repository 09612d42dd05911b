/*
 * Binds the header's coin and diamond labels to LocalUser's totals and opens the two shops from
 * the header buttons. Each shop asks the server for its current products, creates its popup once,
 * and turns the popup's selected index back into an entry of the product array fetched most
 * recently. A coin exchange is first checked against the local diamond balance; a diamond purchase
 * reserves an order on the server, buys through StoreClient, then reloads the user. Every server
 * call goes through Request, which keeps a loading indicator up until the call ends.
 */
using System;
using System.Linq;
using DRADELOR.Billing.UI;
using DRADELOR.Model;
using DRADELOR.UI;
using Store;
using UniRx;
using UnityEngine;

namespace DRADELOR {
    /// <summary>
    /// The header's currency area: the player's coins and diamonds, the stamina recovery status,
    /// and the coin and diamond shops. A coin pack is paid in diamonds on the server
    /// (Billing_ExchangeToCoin); diamonds are bought at the platform store for an order the server
    /// reserves, and only a paid purchase changes anything.
    /// </summary>
    public class HeaderCurrencyPresenter : MonoBehaviour {
        /// <summary>
        /// These are assigned in the Unity inspector, and Awake dereferences the labels and buttons
        /// straight away.
        /// </summary>
        [SerializeField] UILabel coinLabel;
        [SerializeField] UILabel diamondLabel;
        [SerializeField] GameObject staminaRecoverStatus;
        [SerializeField] UIButton coinShopButton;
        [SerializeField] UIButton diamondShopButton;

        /// <summary>
        /// Popups are created on first use and reused, so each selection handler is subscribed only
        /// once.
        /// </summary>
        BillingShopPopup coinShop;
        BillingShopPopup diamondShop;
        /// <summary>
        /// These hold the latest fetched products, and a popup's selected index always points into
        /// them; they are replaced on every open while the handler stays the same.
        /// </summary>
        BillingCoin[] coins;
        BillingDiamond[] diamonds;
        AlertPopup resultPopup;
        ShortDiamondPopup shortDiamondPopup;

        void Awake() {
            // AddTo(this) ends these subscriptions when the component is destroyed, and the labels
            // keep following the totals because LocalUser updates its currencies in place.
            LocalUser.Instance.Coin.Total.Subscribe(coin => coinLabel.text = coin.ToString()).AddTo(this);
            LocalUser.Instance.Diamond.Total.Subscribe(diamond => diamondLabel.text = diamond.ToString()).AddTo(this);
            coinShopButton.OnClickAsObservable().Subscribe(_ => OpenCoinShop()).AddTo(this);
            diamondShopButton.OnClickAsObservable().Subscribe(_ => OpenDiamondShop()).AddTo(this);
        }

        public void SetStaminaRecoverStatusVisiblity(bool visible) {
            staminaRecoverStatus.SetActive(visible);
        }

        public void OpenCoinShop() {
            Request(API.Billing_Top2nd(), r => {
                coins = r.Response.item_list.Select(c => new BillingCoin(c)).ToArray();
                if (coinShop == null) {
                    coinShop = BillingShopPopup.Create();
                    // The handler is added only when the popup is created, since subscribing on
                    // every open would run one exchange per earlier open for a single choice.
                    coinShop.OnSelected.Subscribe(i => ExchangeToCoin(coins[i])).AddTo(this);
                }
                // Each line shows the title, the diamond price and the coins received, for example
                // price 100 with 500 paid and 50 free coins reads 100 -> 550.
                coinShop.SetProducts(Localization.Get("lbl_common_coin"), coins.Select(c =>
                    string.Format("{0}  {1} {2} -> {3} {4}", c.Title, Localization.Get("lbl_common_diamond"), c.Price, Localization.Get("lbl_common_coin"), c.AmountPaid + c.AmountFree)));
                UIPopup.Push(coinShop);
            });
        }

        /// <summary>Too few diamonds asks to buy some instead.</summary>
        void ExchangeToCoin(BillingCoin coin) {
            // With too few diamonds no request is sent, and the short-diamond popup is created
            // once under the scene's UI root camera.
            if (!LocalUser.Instance.Diamond.CanConsume(coin.Price)) {
                if (shortDiamondPopup == null) shortDiamondPopup = ShortDiamondPopup.Create(GameObject.Find("UI Root/Camera").transform);
                UIPopup.Push(shortDiamondPopup);
                return;
            }
            Request(API.Billing_ExchangeToCoin(coin.ID), r => {
                // The new status updates the currencies, which refreshes both labels through the
                // subscriptions made in Awake.
                LocalUser.Instance.Update(r.Response.t_user_status);
                GuidePush.ShowGuidePush(r.Response.cleared_guidepost);
                // The top popup, the coin shop, is popped before the result alert is pushed.
                UIPopup.Pop();
                ShowResult(string.Format(Localization.Get("lbl_billing_purchased"), coin.Title));
            });
        }

        /// <summary>Only enabled products within their limit (a default limit is none) are offered.</summary>
        public void OpenDiamondShop() {
            Request(API.Billing_Top1st(), r => {
                // A product is kept only when enabled and when its limit is unset (default
                // DateTime) or still in the future.
                diamonds = r.Response.item_list.Select(d => new BillingDiamond(d, StoreClient.GetProduct(d.product_id)))
                    .Where(d => d.Enable != 0 && (d.Limit == default(DateTime) || d.Limit > TimeEx.NowDateTime())).ToArray();
                if (diamondShop == null) {
                    diamondShop = BillingShopPopup.Create();
                    diamondShop.OnSelected.Subscribe(i => PurchaseDiamond(diamonds[i])).AddTo(this);
                }
                diamondShop.SetProducts(Localization.Get("lbl_common_diamond"), diamonds.Select(d =>
                    string.Format("{0}  {1} {2}", d.Title, Localization.Get("lbl_common_diamond"), d.AmountPaid + d.AmountFree)));
                UIPopup.Push(diamondShop);
            });
        }

        /// <summary>A paid purchase is credited by the server, so the player is read again.</summary>
        void PurchaseDiamond(BillingDiamond diamond) {
            // The server reservation runs first, and its order id is handed to the store purchase
            // through SelectMany; if the reservation fails no purchase starts, and Request still
            // hides the loading indicator.
            Request(API.Billing_ReserveCharging(diamond.ProductId).SelectMany(r => StoreClient.Purchase(diamond.ProductId, r.Response.order_id)), result => {
                // Any result other than PAID shows the cancel message and changes no data.
                if (result != PurchaseResult.PAID) {
                    ShowResult(Localization.Get("lbl_billing_cancel"));
                    return;
                }
                // The player is reloaded to pick up the diamonds the server credited, and the shop
                // closes only once that load replies.
                SceneManager.LoadUser().Subscribe(_ => {
                    UIPopup.Pop();
                    ShowResult(string.Format(Localization.Get("lbl_billing_purchased"), diamond.Title));
                }).AddTo(this);
            });
        }

        void ShowResult(string message) {
            if (resultPopup == null) {
                resultPopup = AlertPopup.Create();
                // OK always just pops the alert, and the subscription is made once with the popup.
                resultPopup.OnYes.Subscribe(_ => UIPopup.Pop()).AddTo(this);
            }
            UIPopup.Push(resultPopup.SetMessage(message));
        }

        void Request<T>(IObservable<T> call, Action<T> onReply) {
            // Shown before subscribing, because the call may start and finish at subscription.
            Loading.Instance.Show(false);
            // Finally hides the loading indicator on success, error or disposal, and AddTo cancels
            // a pending call when the component is destroyed.
            call.Finally(() => Loading.Instance.Hide()).Subscribe(onReply).AddTo(this);
        }
    }
}

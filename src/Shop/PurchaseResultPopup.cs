/*
 * Creates the purchase result popup under the UI camera and fills it from one ShopItem. Because
 * Init returns this, the calls chain as Create().Init(item).
 */
using System;
using UniRx;
using UnityEngine;
using DRADELOR.Model;
using DRADELOR.UI;

namespace DRADELOR.Shop {
   public class PurchaseResultPopup : UIPopup {

      [SerializeField]
      UILabel AmountLabel;
      [SerializeField]
      RewardIconParent ItemIconLabel;
      [SerializeField]
      UILabel TitleLabel;
      [SerializeField]
      UILabel DescriptionLabel;

      [SerializeField]
      UIButton PositiveBtn;

      /// <summary>
      /// Each access returns a new click stream from the confirm button.
      /// </summary>
      public IObservable<UniRx.Unit> OnPositiveBtnClicked {
         get {
            return PositiveBtn.OnClickAsObservable();
         }
      }

      /// <summary>
      /// 購入商品
      /// </summary>
      public static PurchaseResultPopup Create() {
         var popupURL = "Prefabs/UI/Shop/PurchaseResultPopup";

         var popup = GameObject.Instantiate(Assets.Load<GameObject>(popupURL));
         // worldPositionStays is false, so the prefab's local position is kept relative to the
         // camera object.
         popup.transform.SetParent(GameObject.Find("UI Root/Camera").transform, false);
         popup.transform.localScale = Vector3.one;

         return popup.GetComponent<PurchaseResultPopup>();
      }

      /// <summary>
      /// ResultPopupの初期化
      /// </summary>
      public PurchaseResultPopup Init(ShopItem item) {
         // For example, an amount of 3 is shown as "x3".
         AmountLabel.text = string.Format("x{0}", item.ResourcePair.amount);
         DescriptionLabel.text = string.Format("{0}", item.ItemName);

         ItemIconLabel.SetReward(item.ResourcePair, false);
         return this;
      }
   }
}

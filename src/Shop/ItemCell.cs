/*
 * Builds one shop cell from a prefab and binds it to a ShopItem. Price, name, icon, currency
 * sprite and shop color are set once, while affordability and sold-out state stay live through
 * subscriptions that are disposed with the cell. Create leaves the cell unparented, so the caller
 * must place it.
 */
using UniRx;
using UnityEngine;
using DRADELOR.Model;
using DRADELOR.UI;
using System;

namespace DRADELOR.Shop {
   [RequireComponent(typeof(UIButton))]
   public class ItemCell : MonoBehaviour {
      [SerializeField]
      UIButton btn;
      [SerializeField]
      UISprite soldoutLabel;
      [SerializeField]
      UISprite currencySprite;
      [SerializeField]
      UILabel priceLabel;
      [SerializeField]
      UILabel itemName;
      [SerializeField]
      UIAnimatableColor animatableColor;
      [SerializeField]
      RewardIconParent ItemIcon;

      public static ItemCell Create(ShopItem item, ShopType shopType) {
         var itemURL = "Prefabs/UI/Shop/ShopItem";

         var go = UnityEngine.Object.Instantiate(Assets.Load<GameObject>(itemURL));

         var cell = go.GetComponent<ItemCell>();
         cell.Init(item, shopType);
         return cell;
      }

      /// <summary>
      /// Each access returns a new button click stream, which ItemArea maps back to this cell.
      /// </summary>
      public IObservable<UniRx.Unit> OnClickAsObservable {
         get { return btn.OnClickAsObservable(); }
      }

      public ShopItem item { get;private set; }

      private void Init(ShopItem item, ShopType shopType) {
         this.item = item;
         transform.localScale = Vector3.one;
         priceLabel.text = item.Price.ToString();
         itemName.text = item.ResourcePair.name;
         itemName.text = item.ItemName;

         ItemIcon.SetReward(item.ResourcePair, true);
         // The price text turns red while HaveEnough is false and white while it is true.
         item.HaveEnough.Subscribe(flag => priceLabel.color = flag ? Color.white : Color.red).AddTo(this);
         // Payment types not listed here keep whatever spriteName the currency sprite already has.
         switch (item.PaymentResourceType) {
            case ResourceType.ArenaPoint:
               currencySprite.spriteName = "ArenaPoint";
               break;
            case ResourceType.EXPoint:
               currencySprite.spriteName = "ImgIconExPoint";
               break;
            case ResourceType.Coin:
               currencySprite.spriteName = "IconCoin";
               break;
            case ResourceType.Diamond:
               currencySprite.spriteName = "IconRuby";
               break;
         }

         // The sold-out marker follows IsSoldOut for the cell's whole lifetime and shows whenever
         // the value becomes true.
         item.IsSoldOut.Subscribe(isSoldOut => {
            if (isSoldOut) {
               Debug.Log(string.Format("{0}がうり切れた", item.ItemIndex));
            }
            soldoutLabel.gameObject.SetActive(isSoldOut);
         }).AddTo(this);
				
         // Any other shop type leaves animatableColor unchanged.
         switch (shopType) {
            case ShopType.ARENA:
               animatableColor.color = Constants.ArenaShopColor;
               break;
            case ShopType.COIN:
               animatableColor.color = Constants.CoinShopColor;
               break;
            case ShopType.EX:
               animatableColor.color = Constants.EXShopColor;
               break;
         }
      }
   }
}

/*
 * Shows the shop name and, for arena and EX shops, the user's live point balance next to its icon.
 * Coin shops hide both the balance and the icon.
 */
using UnityEngine;
using DRADELOR.Model;
using UniRx;
using System;

namespace DRADELOR.Shop {
   public class LeftCurrencyArea : MonoBehaviour {
      [SerializeField]
      UISprite CurrencyIcon;
      [SerializeField]
      UILabel ShopName;
      [SerializeField]
      UILabel Price;

      public void Init(string shopName, ShopType type) {
         var leftShopName = shopName;
			
         var posShop = leftShopName.IndexOf(Localization.Get("lbl_common_shop"));
         var posEx = leftShopName.IndexOf("EX");
         // For example, if the localized shop word starts at index 4 and the name has no "EX", a
         // newline goes in at index 4 and moves the word to a second line. An index of 0, or a
         // word that is not found, leaves the name as it is.
         if (posShop >= 1 && posEx == -1)
            leftShopName = leftShopName.Insert(posShop, "\n");
			
         ShopName.text = leftShopName;
         switch (type) {
            case ShopType.COIN:
               Price.gameObject.SetActive(false);
               CurrencyIcon.gameObject.SetActive(false);
               break;
            case ShopType.ARENA:
               CurrencyIcon.spriteName = "ArenaPoint";

               DRADELOR.Model.LocalUser.Instance.UserArena.ArenaPoint
                           .Subscribe(ap => Price.text = string.Format(type.GetDisplayResourceFormat(), ap))
                           .AddTo(this);
               break;
            case ShopType.EX:
               CurrencyIcon.spriteName = "ImgIconExPoint";

               DRADELOR.Model.LocalUser.Instance.ExPoint.Total
                           .Subscribe(ep => Price.text = string.Format(type.GetDisplayResourceFormat(), ep))
                           .AddTo(this);
               break;
         }
      }
   }
}

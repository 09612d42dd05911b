using System;
using DRADELOR.Model;
using UniRx;

namespace DRADELOR.Shop {
    /// <summary>
    /// One item of a shop's lineup: what it gives, what it costs and in which currency, and
    /// whether it is sold out. HaveEnough follows the player's balance of that currency.
    /// </summary>
    public class ShopItem {
        public ShopItem(DTO.shop_item item, int? shopId) {
            ShopID = shopId;
            ItemIndex = item.item_index;
            Price = item.amount_price;
            PaymentResourceType = (ResourceType)item.resource_type_price;
            ResourcePair = new ResourcePair((ResourceType)item.resource_type, item.resource_id, item.amount);
            IsSoldOut = new ReactiveProperty<bool>(item.sold_out != 0);
        }

        public int? ShopID { get; private set; }
        public int ItemIndex { get; private set; }
        public int Price { get; private set; }
        public ResourceType PaymentResourceType { get; private set; }
        public ResourcePair ResourcePair { get; private set; }
        public ReactiveProperty<bool> IsSoldOut { get; private set; }

        public string ItemName {
            get { return ResourcePair.name; }
        }

        public IObservable<bool> HaveEnough {
            get { return Balance().Select(balance => balance >= Price); }
        }

        IObservable<int> Balance() {
            var user = LocalUser.Instance;
            switch (PaymentResourceType) {
                case ResourceType.Coin: return user.Coin.Total;
                case ResourceType.Diamond: return user.Diamond.Total;
                case ResourceType.ArenaPoint: return user.UserArena.ArenaPoint;
                default: return user.ExPoint.Total;
            }
        }
    }
}

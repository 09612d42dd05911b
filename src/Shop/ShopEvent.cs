/*
 * Holds a shop campaign's discounted resource, campaign type and end date, taken either from a
 * shop_event record or from direct values. Message puts the resource's name into one of two
 * localized templates. CURRENCY_DISCOUNT uses the item-discount template, and every other campaign
 * type uses the reload template.
 */
using DRADELOR.DTO;
using System;
using UniRx;

namespace DRADELOR.Shop {
    public class ShopEvent
    {
        /// <summary>
        /// Both templates are built from localized strings when the object is created, so a later
        /// language change does not affect them.
        /// </summary>
        private string baseMessageDiscountItem = Localization.Get("lbl_buy") + "{0}" + Localization.Get("lbl_shop_waribiki");
        private string baseMessageDiscountReload = Localization.Get("lbl_buy") + "{0}" + Localization.Get("lbl_shop_updatevalue");

        public ShopEvent(shop_event shopEvent)
        {
            this.DiscountResourceType = (ResourceType)shopEvent.resource_type;
            this.ShopEventType = (ShopEventType)shopEvent.campaign_type;
            // DateTime.Parse uses the current culture and throws FormatException when to_date is
            // not a recognizable date.
            this.toDate = DateTime.Parse(shopEvent.to_date);
        }

        public ShopEvent(ResourceType discountResourceType, ShopEventType eventType, DateTime toDate)
        {
            this.DiscountResourceType = discountResourceType;
            this.ShopEventType = eventType;
            this.toDate = toDate;
        }

        public ResourceType DiscountResourceType { get; private set; }

        public ShopEventType ShopEventType { get; private set; }

        public DateTime toDate { get; private set; }

        private string format(string basemsg)
        {
          return string.Format(basemsg, DiscountResourceType.GetName(0));
        }

        public string Message()
        {
            if (ShopEventType == ShopEventType.CURRENCY_DISCOUNT)
            {
                return format(this.baseMessageDiscountItem);
            }
            else
            {
                return format(this.baseMessageDiscountReload);
            }
        }
    }
}

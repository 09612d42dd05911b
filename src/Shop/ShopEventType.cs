/*
 * Shop campaign types, numbered from 1: currency discount or reload discount.
 */
namespace DRADELOR.Shop {

    public enum ShopEventType {
        CURRENCY_DISCOUNT = 1, // 購入時、指定した材料を割引にする
        RELOAD_DISCOUNT = 2, // 次回更新時を割引する
    }

}

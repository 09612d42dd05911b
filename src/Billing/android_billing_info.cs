/*
 * One Android billing product: its product ID, currency, and display and raw price strings.
 */
namespace DRADELOR.Billing {

    // android 課金アイテム情報
    public struct android_billing_info {
        public string currency;
        public string displayPrice;
        public string price;
        public string productId;
    }
}

namespace DRADELOR.DTO {
	// コインショップ商品一覧
	// OPENAPI_FMT_BILLING_COIN
	// API_SPEC.xlsx >> コインショップ情報取得API-v2 >> 課金アイテム取得 response >> coin_list
	public struct billing_coin {
		/// <summary>
		/// Paid and free coin amounts are kept apart, so a purchase credits both separately.
		/// </summary>
		public int id;                  // DB: id
		public string title; 			// DB: title
		public string description;      // DB: description
		public int amount_paid;         // DB: amount_paid
		public int amount_free;         // DB: amount_free
		public int price;               // DB: price
		/// <summary>
		/// A nonzero campaign type marks a product under a shop campaign.
		/// </summary>
		public int campaign_type;      // DB: campaign_type
	}
}

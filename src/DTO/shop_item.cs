namespace DRADELOR.DTO {
	// 商品一覧
	// OPENAPI_FMT_SHOP_ITEM
	// API_SPEC.xlsx >> コインショップ情報取得API-v2 >> ショップアイテム購入API >> item_list
	public struct shop_item {
		/// <summary>
		/// item_index holds the table row id and is the key used when buying.
		/// </summary>
		public int item_index;					// DB: id
		public int resource_type;				// DB: resource_type
		public int resource_id;					// DB: resource_id
		public int amount;						// DB: amount
		/// <summary>
		/// Cost is amount_price of the resource named by resource_type_price.
		/// </summary>
		public int resource_type_price;			// DB: resource_type_price
		/// <summary>
		/// Nonzero once the item can no longer be bought.
		/// </summary>
		public int sold_out;					// DB: sold_out
		public int amount_price;				// DB: amount_price
		public int value_1;						// DB: value_1
		public string from_date;				// DB: from_date
		public string to_date;					// DB: to_date
	}
}

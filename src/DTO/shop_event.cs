namespace DRADELOR.DTO {
    // ショップキャンペーン一覧
    // OPENAPI_FMT_SHOP_EVENT
    // API_SPEC.xlsx >> コインショップ情報取得API-v2 >> ショップキャンペーン取得API >> campaign_list
    public struct shop_event {
        /// <summary>
        /// Campaign that changes prices at rate for one shop and resource type during its date
        /// window.
        /// </summary>
        public int campaign_id;				// DB: campaign_id
        public int no;						// DB: id
        public int campaign_type;			// DB: campaign_type
        public int shop_type;				// DB: shop_type
        public int resource_type;			// DB: resource_type
        /// <summary>
        /// Discount rate; how it is applied depends on campaign_type.
        /// </summary>
        public int rate;					// DB: rate
        public string from_date;			// DB: from_date
        public string to_date;				// DB: to_date
        public string updated_at;			// DB: updated_at
    }
}

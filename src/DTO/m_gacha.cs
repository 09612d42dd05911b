namespace DRADELOR.DTO {
	/// <summary>
	/// One draw option; prices and counts are in the resource named by resource_type.
	/// </summary>
	public struct m_gacha {
		public readonly int gacha_id; 				// ガチャのid
		public readonly int gacha_type;				// ガチャ種類 ( 0：スタンダードガチャ　1：ユニットガチャ　2：スペシャルガチャ )
		public readonly string name;				// ガチャ名
		public readonly string description; 		// ガチャ説明
		public readonly int event_flag;				// イベントフラグ
		public readonly int max_draw_num;			// 最大書き下ろし枚数
		public readonly int resource_type; 			// 資源タイプ ( 2：ダイヤ、5：チケット )
		public readonly string from_date;			// 開始日時
		public readonly string to_date;			// 終了日時
		public readonly int price;					// 使用ダイヤ
		public readonly int execution_count;		// 該当ガチャ引いた回数
		/// <summary>
		/// Counts down to the next bonus ticket and resets once the ticket is granted.
		/// </summary>
		public readonly int rest_execution_count;	// 該当ガチャ、あと何回引いたらチケットをもらえるか。
		/// <summary>
		/// The discount applies only between these two dates.
		/// </summary>
		public readonly string discount_from_date;	// 割引適用開始日時
		public readonly string discount_to_date;	// 割引適用終了日時
		public readonly int time_to_free;			// 無料になる日時
	}
}

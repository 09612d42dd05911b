namespace DRADELOR.DTO {
	/// <summary>
	/// Stays in the box while receive_flag is zero; limited_at is its expiry.
	/// </summary>
	public struct t_user_present_box {
        public int    id              ;  // プレゼント ID
        public int    user_id_from    ;  // 送信元ユーザ id
        public int    user_id         ;  // 送信先ユーザ id
        public int    present_type    ;  // プレゼント種類
        public int    receive_flag    ;  // 受取フラグ
        public string label_name      ;  // ラベル
        public string message         ;  // プレゼントメッセージ
        /// <summary>
        /// Resource type, id and amount together name what the present gives.
        /// </summary>
        public int    resource_type   ;  // 資源タイプ
        public int    resource_id     ;  // 資源 ID
        public int    amount          ;  // 数量
        public string limited_at      ;  // 期限
        public string created_at      ;  // 作成日時
        public string updated_at      ;  // 更新日
	}
}

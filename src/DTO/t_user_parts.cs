namespace DRADELOR.DTO {
	/// <summary>
	/// amount is the count of this part held but not yet set on a unit.
	/// </summary>
	public struct t_user_parts {
        public int user_id   ;  // user id
        public int parts_id  ;  // 配備可能パーツ一覧 ( マスターデータの id 参照 )
        public int amount    ;  // 所持枚数
        public string created_at;
        public string updated_at;
	}
}

namespace DRADELOR.DTO {
	/// <summary>
	/// A part set on one unit; unit and place together name the slot.
	/// </summary>
	public struct t_user_parts_set {
        public int user_id     ;  // user id
        public int ms_id       ;  // MS ID
        public int place       ;  // 配置場所
        public int user_parts_id;  // 配置しているパーツ (m_parts の id)
        public int exp         ;  // 保持経験値
        public int rank        ;  // パーツランク
        public string created_at;
        public string updated_at;
	}
} 

namespace DRADELOR.DTO {
	/// <summary>
	/// For list-type quests score holds a state rather than points.
	/// </summary>
	public struct t_user_quest {
        public int quest_id            ; // クエスト ID(m_quest)
        public int quest_mode          ; // 0: ストーリー, 1: イベント, 2: フレンド
        public int clear_flag          ; // 0: 未クリア, 1:クリア 
        public int score               ; // クエストスコア リストタイプのクエストに対しては score_type で状態を示す
        public string first_challenge_date ; // 最初に挑戦した時間
        public string first_clear_date     ; // 最初にクリアした時間
	}
}

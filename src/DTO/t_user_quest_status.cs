namespace DRADELOR.DTO {
    // HTTP IN GAME API User Quest Status
    // COMMON_API_USER_QUEST_STATUS
    // API_SPEC.xlsx >> ゲーム内HTTPI情報取得 >> Response：クエスト開始　User Quest Status
    public struct t_user_quest_status {
    	/// <summary>
    	/// Open quest session; end_date is empty until the quest ends.
    	/// </summary>
    	public      int    user_id   ;
        public      int    quest_id  ;
        public      int    deck_no   ;
        public      string start_date;
        public      string end_date  ;
        public      string created_at;
        public      string updated_at;

    }
}

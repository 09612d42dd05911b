namespace DRADELOR.DTO {
    /// <summary>
    /// USER_QUEST_DAILY テーブル
    /// </summary>
    public struct t_user_quest_daily {
        /// <summary>
        /// Tries of one quest on the day in date, used to enforce daily limits.
        /// </summary>
        public int    user_id   ;		// USER: ID
        public int    quest_id  ;		// QUEST: ID
        public int    count     ;		// 挑戦回数
        public string date      ;		// 日時情報
        public string created_at;   // 作成日時
        public string updated_at;   // 更新日時
    }
}

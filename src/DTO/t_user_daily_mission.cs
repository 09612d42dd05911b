namespace DRADELOR.DTO {
    /// <summary>USER_DAILY_MISSION テーブル</summary>
    public struct t_user_daily_mission {
        /// <summary>
        /// unlocked_at is when the mission became available to this user.
        /// </summary>
        public int user_id;               // user id
        public int daily_mission_id;      // daily missin id
        public string unlocked_at;        // ミッション開始日時
    }
}

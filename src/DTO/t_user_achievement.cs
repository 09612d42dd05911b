namespace DRADELOR.DTO {
    /// <summary>
    /// Status 2 means done but the reward is still unclaimed, so the order is not the order of
    /// progress.
    /// </summary>
    public struct t_user_achievement {
        public int achievement_id;                  // achievement ID
        public AchievementStatus status;            // 0: 未完了, 1 : 報酬獲得済み, 2: 完了（報酬未獲得)
        public int progress_count;                  // 進捗
        public int rate;                            // 達成率
    }
}

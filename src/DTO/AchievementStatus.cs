namespace DRADELOR.DTO {
    public enum AchievementStatus {
        Incomplete = 0,     // 未完了
        Received   = 1,     // 報酬獲得済み
        Completed  = 2,     // 完了（報酬未獲得）
    }
}

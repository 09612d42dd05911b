using UnityEngine;

namespace DRADELOR.DTO {
    // ガイドポスト報酬：ステルスガチャ交換品キャラ又は交換品
    // OPENAPI_FMT_GUIDEPOST_REWARD
    // API_SPEC.xlsx >> ガイドポスト情報取得 >> 取得 response >> >> guidepost_reward_list
    public struct GuidePostReward {
        /// <summary>
        /// The guidepost id links this reward to its t_user_guidepost record.
        /// </summary>
        public int guidepost_id;
        public int resource_type;       // 資源タイプ
        public int resource_id;
        public int amount;
    }
}

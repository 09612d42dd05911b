/*
 * Main page reply bundling status, counters, flags, ban_warning_msg text, login bonuses, leader
 * rental info, guidepost, and arena record and results. Three nested Serializable classes shape
 * the bonus and reward data, so the fields that use them start null.
 */
using System;
using System.Collections.Generic;
using DRADELOR.Model;

namespace DRADELOR.DTO
{
    public struct Mypage_Index:IResponse
    {
        #region IResponse Members

        public int res_status
        {
            get;
            set;
        }

        public int sv
        {
            get;
            set;
        }

        public int now
        {
            get;
            set;
        }

        public string err_msg
        {
            get;
            set;
        }

        #endregion
        public t_user_status t_user_status;
        public int present_cnt;
        public int info_new_flag;
        public string ban_warning_msg;
        public int achievement_clear_flag;

        [Serializable]
        public class RankingReward
        {
            public int rank;
            public ResourcePair[] reward;
        }

        /// <summary>
        /// Keeps entries in a List&lt;LoginBonusPair&gt; and one separate get_reward pair; both are
        /// references and null until set.
        /// </summary>
        [Serializable]
        public class LoginBonus
        {
            public string name;
            public List<LoginBonusPair> list;
            public LoginBonusPair get_reward;
        }

        /// <summary>
        /// Nests a full t_user_status as after_t_user_status beside add_coin and rental_count.
        /// </summary>
        [Serializable]
        public class RentalBonus
        {
            public int add_coin;
            public int rental_count;
            public t_user_status after_t_user_status;
        }

        public LoginBonus[] login_bonus;
        public RentalBonus leader_rental_info;

        public int shop_update_flag;
        public int shop_discount_flag;

        public int gacha_free_flag;
        public int normal_gacha_free_flag;

        public t_user_guidepost guidepost;

        public t_user_arena t_user_arena;
        /// <summary>
        /// Each RankingReward pairs a rank with a ResourcePair array.
        /// </summary>
        public RankingReward[] arena_result;
    }
}

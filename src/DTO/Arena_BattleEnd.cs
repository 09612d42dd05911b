/*
 * Holds the reply sent when an arena battle ends: the added amounts, old and new rank values, two
 * status records, unlock entries and a nested PassedFriend record.
 */
using System;

namespace DRADELOR.DTO
{
    public struct Arena_BattleEnd : IResponse
    {
        /// <summary>
        /// PassedFriend is a nested Serializable class, so passed_friend is a reference that stays
        /// null unless filled; check it before reading its members.
        /// </summary>
        [Serializable]
        public class PassedFriend
        {
            public int user_id;
            public string name;
            public string image_url;
            public string friend_id;
            public int rank;
        }

        public int cleared_guidepost;
        public t_user_arena t_user_arena;
        public t_user_status t_user_status;
        /// <summary>
        /// Held apart from t_user_status, so both records travel in one reply.
        /// </summary>
        public t_user_status t_user_status_enemy;
        public t_user_unlock[] t_user_unlock;
        public int arena_pt_add;
        public int title_pt_add;
        public int exp_add;
        public int rank_old;
        public int rank_new;
        public PassedFriend passed_friend;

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

        public string err_msg
        {
            get;
            set;
        }

        public int now
        {
            get;
            set;
        }

        #endregion
    }
}

/*
 * Arena index reply holding the user's arena record and rank, a shop discount flag, deck members,
 * an EnemyInfo list and h_user_arena entries, beside the IResponse properties.
 */
namespace DRADELOR.DTO
{
    public struct Arena_Index : IResponse
    {
        public t_user_arena t_user_arena;//自身のデータ
        public int arena_rank;           //自身のランク
        public int shop_discount_flag;
        public t_user_deck_member[] t_user_deck_member;
        /// <summary>
        /// Same element type as Arena_ListEnemy.enemy_list.
        /// </summary>
        public EnemyInfo[] enemy_list;
        public h_user_arena[] h_user_arena_list;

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
    }
}

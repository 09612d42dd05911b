/*
 * Bulk load reply bundling status, MS, ship, skill, pilot, deck, parts, item, quest, option,
 * unlock and arena records in one struct, next to the IResponse properties. A copy of this struct
 * shares every array field with the original.
 */
namespace DRADELOR.DTO
{
    public struct Load:IResponse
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

        /// <summary>
        /// Fields here use bare table names, whereas replies such as Quest_Clear use a _list
        /// suffix, so code mapping between them needs renaming.
        /// </summary>
        public t_user_status t_user_status;
        public t_user_ms[] t_user_ms;
        public t_user_ship[] t_user_ship;
        public t_user_ms_skill[] t_user_ms_skill;
        public t_user_pilot[] t_user_pilot;
        public t_user_pilot_skill[] t_user_pilot_skill;
        public t_user_deck_member[] t_user_deck_member;
        public t_user_parts[] t_user_parts;
        public t_user_item[] t_user_item;
        public t_user_parts_set[] t_user_parts_set;
        public t_user_quest[] t_user_quest;
        public t_user_quest_daily[] t_user_quest_daily;
        public t_user_option t_user_option;
        public t_user_unlock[] t_user_unlock;
        public t_user_arena t_user_arena;//アリーナ
    }
}

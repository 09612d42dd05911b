/*
 * The reply of Shop/Buy, filled by JsonMapper, so its names must match the reply's keys. Being a
 * struct, it is copied on assignment, so changes to a copy do not reach the original.
 */
using DRADELOR.Growthy;

namespace DRADELOR.DTO
{
    /// <summary>Reply to buying a shop item: currencies and every list the item may have added to.</summary>
    public struct Shop_Buy : IResponse, ILoggableUpdateInfo
    {
        public int cleared_guidepost;
        public string navi_text;
        public t_user_status t_user_status;
        public t_user_arena t_user_arena;
        public t_user_ms_skill[] t_user_ms_skill_list;
        public t_user_pilot_skill[] t_user_pilot_skill_list;

        #region IResponse Members

        public int res_status { get; set; }
        public int sv { get; set; }
        public string err_msg { get; set; }
        public int now { get; set; }

        #endregion

        #region ILoggableUpdateInfo Members

        /// <summary>
        /// These five lists are properties because ILoggableUpdateInfo exposes them; the two skill
        /// lists above are plain fields outside that interface.
        /// </summary>
        public t_user_ms[] t_user_ms_list { get; set; }
        public t_user_parts[] t_user_parts_list { get; set; }
        public t_user_pilot[] t_user_pilot_list { get; set; }
        public t_user_ship[] t_user_ship_list { get; set; }
        public t_user_item[] t_user_item_list { get; set; }

        #endregion
    }
}

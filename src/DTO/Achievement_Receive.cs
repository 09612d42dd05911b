/*
 * Models the reply to claiming an achievement reward. Plain public fields carry status, skill,
 * arena and unlock records, while auto-properties fulfil both IResponse and ILoggableUpdateInfo,
 * so one value can be handed to code that expects either interface. Being a struct, a copy
 * duplicates the scalar fields but still shares every array with the original.
 */
using DRADELOR.DTO;
using DRADELOR.Growthy;

namespace DRADELOR.DTO
{
    public struct Achievement_Receive : IResponse, ILoggableUpdateInfo
    {
        public int cleared_guidepost;
        public t_user_status t_user_status;
        public t_user_ms_skill[] t_user_ms_skill_list;
        public t_user_pilot_skill[] t_user_pilot_skill_list;
        public t_user_arena t_user_arena;
        public t_user_unlock[] t_user_unlock;
        /// <summary>
        /// A bare int array with no initializer, so it stays null until the reply data fills it.
        /// </summary>
        public int[] err_ids;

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

        #region ILoggableUpdateInfo Members

        /// <summary>
        /// Lists in this region are auto-properties rather than fields, and each defaults to null.
        /// </summary>
        public t_user_ms[] t_user_ms_list
        {
            get;
            set;
        }

        public t_user_parts[] t_user_parts_list
        {
            get;
            set;
        }

        public t_user_pilot[] t_user_pilot_list
        {
            get;
            set;
        }

        public t_user_ship[] t_user_ship_list
        {
            get;
            set;
        }

        public t_user_item[] t_user_item_list
        {
            get;
            set;
        }

        #endregion
    }
}

/*
 * Gacha execution reply. Fields carry the draw results, a ResourcePair array, effect and operator
 * data, MS skill entries and the user status. Properties meet IResponse and ILoggableUpdateInfo,
 * so one value serves both roles, and the ship list is fixed to null.
 */
using DRADELOR.Growthy;
using DRADELOR.Model;

namespace DRADELOR.DTO
{
    public struct Gacha_Execute : IResponse,ILoggableUpdateInfo
    {
        public int cleared_guidepost;
        public gacha_result[] gacha_result;
        /// <summary>
        /// A ResourcePair array held apart from gacha_result.
        /// </summary>
        public ResourcePair[] gacha_bounus;
        public int effect_id;
        public int operator_id;
        public string operator_text;//提督ひとこと
        public string operator_name;//提督の名前
        public t_user_ms_skill[] t_user_ms_skill_list;
        public t_user_status t_user_status;//お財布のresponse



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

        public int app_review_flag
        {
            get;
            set;   //パック解放1回目フラグ
        }

        #endregion

        #region ILoggableUpdateInfo Members

        public t_user_ms[] t_user_ms_list
        {
            get;set;
        }

        public t_user_parts[] t_user_parts_list
        {
            get;set;
        }

        public t_user_pilot[] t_user_pilot_list
        {
            get;set;
        }

        public t_user_item[] t_user_item_list
        {
            get;
            set;
        }

        /// <summary>
        /// Getter only, returning null on every read; with no setter, nothing can place ship data
        /// in this reply.
        /// </summary>
        public t_user_ship[] t_user_ship_list
        {
            get { return null; }
        }

        #endregion
    }
}

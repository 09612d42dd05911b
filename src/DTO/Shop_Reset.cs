namespace DRADELOR.DTO
{
    /// <summary>Reply to refreshing a shop lineup: the new items and the paid currency.</summary>
    public struct Shop_Reset : IResponse
    {
        public int cleared_guidepost;
        public string navi_text;
        public t_user_status t_user_status;
        public t_user_arena t_user_arena;
        public shop_item[] item_list;

        #region IResponse Members

        public int res_status { get; set; }
        public int sv { get; set; }
        public string err_msg { get; set; }
        public int now { get; set; }

        #endregion
    }
}

namespace DRADELOR.DTO
{
    /// <summary>Reply to opening a shop: the shop, its campaigns, its lineup and the next refresh time.</summary>
    public struct Shop_Top : IResponse
    {
        public int shop_id;
        public string shop_name;
        public int resource_type_reset;
        public int amount_reset;
        public shop_event[] discount;
        public string navi_text;
        public string next_reset_time;
        public shop_item[] item_list;

        #region IResponse Members

        public int res_status { get; set; }
        public int sv { get; set; }
        public string err_msg { get; set; }
        public int now { get; set; }

        #endregion
    }
}

/*
 * A user's owned amount of one item, with creation and update timestamps as strings.
 */
namespace DRADELOR.DTO {
    /// <summary>USER_ITEM テーブル</summary>
    public struct t_user_item {
        public int    user_id   ;
        public int    item_id   ;
        public int    amount    ;
        public string created_at;
        public string updated_at;
    }
}

/*
 * Records an unlocked feature ID, its guide flag and its creation time.
 */
namespace DRADELOR.DTO {
	public struct t_user_unlock {
        public int    unlock_id ;
        public int    guide_flag;
        public string created_at;
	}
}

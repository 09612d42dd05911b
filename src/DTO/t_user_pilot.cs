/*
 * Plain record of a user's pilot: level, level cap, lock flag and timestamps held as strings.
 */
namespace DRADELOR.DTO
{
	public class t_user_pilot
	{
		public long user_pilot_id;

		public int user_id;

		public int pilot_id;

		public int level;

		public int max_lv;

		public int lock_flag;

		public string created_at;

		public string updated_at;
	}
}

/*
 * A friend entry: name, IDs, level, image URL, present and assist cool times, and leader unit.
 */
namespace DRADELOR.DTO {
	public struct friend {
		public string name;
		public int user_id;
		public string friend_id;
		public int lv;
		public string image_url;
		public int present_cool_time;
		public int assist_cool_time;
		public leader_ms leader_ms;
	}
}

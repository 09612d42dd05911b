/*
 * A friend's progress marker: quest ID plus name, image URL and user ID.
 */
namespace DRADELOR.DTO {
	public struct line_friend_progress_list {
		public int    quest_id;
		public string name;
		public string image_url;
		public int    user_id;
	}
}

/*
 * A LINE friend with an ID, name, image URL and invited flag.
 */
namespace DRADELOR.DTO {
	public struct line_friend {
		public string friend_id;
		public string name;
		public string image_url;
		public int    is_invited;
	}
}

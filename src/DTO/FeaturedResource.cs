/*
 * Read-only server data for a featured resource listed in gacha_tab.feature: type and ID, order,
 * skill, image, text colors, date strings, catch copy and free-time windows.
 */
namespace DRADELOR.DTO {
	public struct FeaturedResource {
		public readonly int resource_type;
		public readonly int resource_id;
		public readonly int order;
		public readonly int skill_id;
		public readonly string image_path;
		public readonly string from_date;
		public readonly string text_color;
		public readonly string text_out_line;
		public readonly string to_date;
		public readonly int skill_effect_flag;
		public readonly string catch_copy;
		public readonly free_time[] free_time;
	}
}

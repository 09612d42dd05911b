/*
 * Server data for a gacha tab: label colors for enabled and disabled states, image, event flag,
 * order, start date, gacha type, its gachas and its features.
 */
namespace DRADELOR.DTO {
	public struct gacha_tab {
		public readonly int id;
		public readonly string title;
		public readonly string text_color;
		public readonly string text_outline_color;
		public readonly string disable_text_color;
		public readonly string disable_text_outline_color;
		public readonly string image_path;
		public readonly int event_flag;
		public readonly int order;
		public readonly string from_date;
		public readonly int gacha_type;
		public m_gacha[] m_gacha;
		public readonly int gacha_feature_id;
		public FeaturedResource[] feature;
	}
}

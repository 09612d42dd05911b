/*
 * Diamond shop product from the server: store product ID, paid and free amounts, price, campaign
 * and enable flags, limit, confirmation text and styling, and reward resources.
 */
using DRADELOR.Model;

namespace DRADELOR.DTO {
	public struct billing_diamond {
		public int id;
		public string product_id;
		public string title;
		public string description;
		public int amount_paid;
		public int amount_free;
		public int price;
		public int campaign_type;
		public int enable;
		public double limit;
		public string confirm_title;
		public string confirm_text;
		public string confirm_text_color;
		public string confirm_text_out_line;
		public int confirm_text_size;
		public ResourcePair[] reward;
	}
}

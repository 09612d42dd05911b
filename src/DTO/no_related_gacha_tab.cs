/*
 * A gacha-list tab not tied to a gacha ID: label text, colors, background image, event flag,
 * display order, start date and notice type.
 */
namespace DRADELOR.DTO {
	public struct no_related_gacha_tab {
		public readonly int id;						// ガチャIDを紐づけない場合のID		
		public readonly string title;				// ラベル表示文言
		public readonly string text_color;			// 文字の色
		public readonly string text_outline_color;	// 文字の縁取り色
		public readonly string image_path;			// ラベル背景の画像ファイルパス
		public readonly int event_flag;				// 「イベント」フラグ管理
		public readonly int order;					// 表示の優先順位
		public readonly string from_date;			// ガチャ、イベント告知の表示開始日時
		public readonly int gacha_type;				// ガチャの汎用タイプ（0:ノーマルガチャ告知、1:ユニットガチャ告知、2:イベント告知）
	}
}

namespace DRADELOR.UI {

// この列挙値は boost start の引数として渡すものであるが
//   Application.HoldPopupType プロパティに渡される文字列側は変更不可能に思われる
//   文字列を基準に、この列挙値は定義されるべき
    public enum HoldPopupType {
		/// <summary>
		/// Order of values matters where they are matched to popup names.
		/// </summary>
		None,			// 長押しポップアップなし + 並び順長押しで変更できる

		Flavor	,		// フレーバーテキストが見れる
		UnitDetail,		// MSの詳細--参照先：　ShipDetailStatus を参考に。
		ShipDetail ,	// 戦艦の詳細
		SkillDetail ,	// 育成_スキル画面での。スキルポップアップ
		ItemDetail,		// 所持アイテムでの。ポップアップ
		EnemyDetail,	// アリーナで敵を長押しした場合
		FriendDetail ,	// ともだち

        UnitWithSkill, // スキル付きMS 育成ゲージ用
        UnitWithPilot, // パイロット付きMS 育成ゲージ用
		ArenaEnemyDetail, // アリーナ編成詳細

    }
}

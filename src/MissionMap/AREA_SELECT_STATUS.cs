namespace DRADELOR.MissionMap{
	/// <summary>
	/// None hides the map; the others pick which map view is shown.
	/// </summary>
	public enum AREA_SELECT_STATUS{
		None = 0,			// マップ非表示
		NORMAL_MAP,			// ノーマルマップ
		REWARD,				// おいてけぼりボーナスマップ
        DAILY,              // デイリーマップ
        BattlePreparation,  // 作戦編成
	}
}

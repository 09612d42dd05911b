namespace DRADELOR.DTO {
	/// <summary>
	/// One arena history row: offense, win and timeout-loss flags, title and arena points gained,
	/// and the opponent's ID, name, power, points and rank.
	/// </summary>
	public struct h_user_arena {
		public long   id;
		public int    user_id;
		public int    offense_flag;
		public int    win_flag;
		public int    lose_timeup_flag;
		public int    title_pt_before;
		public int    title_pt_get;
		public int    arena_pt_get;
		public int    enemy_user_id;
		public string enemy_user_name;
		public int    enemy_power;
		public int    enemy_title_pt;
		public int    enemy_rank;
		public string created_at;
	}
}

namespace DRADELOR.DTO {
    /// <summary>Arena status of the player: arena points (shop currency), title points and battle points.</summary>
    public class t_user_arena {
        public int    user_id;
        public int    arena_pt;
        public int    title_pt;
        public int    battle_pt;
        public int    rank;
        public string battle_pt_updated_at;
    }
}

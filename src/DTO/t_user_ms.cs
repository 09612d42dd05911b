namespace DRADELOR.DTO
{
    /// <summary>
    /// Unit (MS) row as the server sends it. Like t_user_ship it takes part in ICharacter, and its
    /// ID is the ms_id.
    /// </summary>
    public struct t_user_ms : ICharacter
    {
        public int ms_id;
        public int user_id;
        public int exp;
        public int grade;
        public long user_pilot_id;
        public string created_at;

        public int ID { get { return ms_id; } }
        public int lv { get; set; }
        public int max_lv { get; set; }
        public int rarity { get; set; }
        public int plan_cnt { get; set; }
    }
}

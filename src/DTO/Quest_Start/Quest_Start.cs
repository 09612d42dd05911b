namespace DRADELOR.DTO.Quest_Start
{
    /// <summary>
    /// Reply to starting a quest: the stamina paid and the waves to fight. DTO.Quest_Start is a
    /// namespace, so the reply type is DTO.Quest_Start.Quest_Start.
    /// </summary>
    public class Quest_Start : IResponse
    {
        public int quest_id;
        public t_user_status t_user_status;
        public Wave[] wave_list;

        #region IResponse Members

        public int res_status { get; set; }
        public int sv { get; set; }
        public string err_msg { get; set; }
        public int now { get; set; }

        #endregion
    }
}

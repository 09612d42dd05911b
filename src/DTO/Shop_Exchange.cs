namespace DRADELOR.DTO
{
    /// <summary>Reply to exchanging units and ships for EX points: the lists that remain.</summary>
    public struct Shop_Exchange : IResponse
    {
        public int cleared_guidepost;
        public t_user_status t_user_status;
        public t_user_ms[] t_user_ms;
        public t_user_ship[] t_user_ship;

        #region IResponse Members

        public int res_status { get; set; }
        public int sv { get; set; }
        public string err_msg { get; set; }
        public int now { get; set; }

        #endregion
    }
}

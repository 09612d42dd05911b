namespace DRADELOR.DTO
{
    /// <summary>
    /// Reply to the LINE login check. A class, so ResStatusHandler can test it with as; result 0
    /// means verified.
    /// </summary>
    public class User_Verify : IResponse
    {
        public int result;

        #region IResponse Members

        public int res_status { get; set; }
        public int sv { get; set; }
        public string err_msg { get; set; }
        public int now { get; set; }

        #endregion
    }
}

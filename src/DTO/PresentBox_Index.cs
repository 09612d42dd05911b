/*
 * Present box list reply, declared as a class, with a status, present_cnt and present box entries.
 */
namespace DRADELOR.DTO
{
    public class PresentBox_Index :IResponse
    {
        #region IResponse Members
        public int res_status { get; set; }

        public int sv { get; set; }

        public int now { get; set; }

        public string err_msg { get; set; }
        #endregion

        public t_user_status t_user_status;
        public int present_cnt;
        public t_user_present_box[] t_user_present_box;
    }
}

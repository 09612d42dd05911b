/*
 * Carries an achievement list reply as a value type, with result fields placed beside the
 * auto-properties of IResponse.
 */
namespace DRADELOR.DTO
{
    public struct Achievement_Fetch:IResponse
    {
        public int cleared_guidepost;
        public t_user_achievement[] t_user_achievement;
        public t_user_achievement[] t_user_achievement_daily;
        public int res_status{get;set;}
        public int sv{get;set;}
        public string err_msg{get;set;}
        public int now{get;set;}
    }   
}

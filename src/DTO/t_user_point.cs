/*
 * Plain class holding point, max_point, interval and time_to_max as public integer fields.
 */
namespace DRADELOR.DTO
{
    public class t_user_point
    {
        public int point;
        public int max_point;
        public int interval;
        public int time_to_max;
    }
}

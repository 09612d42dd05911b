using DRADELOR.DTO;

namespace DRADELOR.Model
{
    /// <summary>Another player's unit (a friend's leader, an arena rival's member): no pilot of ours.</summary>
    public class OtherPlayerUnit : Unit
    {
        public OtherPlayerUnit(t_user_ms t_user_ms, t_user_ms_skill[] t_user_ms_skill_list) : base(t_user_ms, t_user_ms_skill_list)
        {
        }

        protected override Pilot FindPilot(long user_pilot_id)
        {
            return new Pilot(new t_user_pilot { user_pilot_id = user_pilot_id });
        }
    }
}

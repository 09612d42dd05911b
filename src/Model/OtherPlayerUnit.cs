using System.Linq;
using DRADELOR.DTO;

namespace DRADELOR.Model
{
    /// <summary>Another player's unit (a friend's leader, an arena rival's member): its pilot is one of that player's
    /// pilots, blank where none is given.</summary>
    public class OtherPlayerUnit : Unit
    {
        readonly PilotList pilots;

        public OtherPlayerUnit(t_user_ms t_user_ms, t_user_ms_skill[] t_user_ms_skill_list, PilotList pilots = null) : base(t_user_ms, t_user_ms_skill_list)
        {
            this.pilots = pilots;
            if (pilots != null) Update(t_user_ms);
        }

        protected override Pilot FindPilot(long user_pilot_id)
        {
            return (pilots == null ? null : pilots.FirstOrDefault(p => p.UserPilotID == user_pilot_id))
                ?? new Pilot(new t_user_pilot { user_pilot_id = user_pilot_id });
        }
    }
}

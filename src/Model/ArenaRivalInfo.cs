using System.Linq;
using DRADELOR.DTO;

namespace DRADELOR.Model
{
    /// <summary>
    /// An arena rival of the Arena_Index list; its deck is rebuilt from the reply's deck members,
    /// units with their skills and pilots, and ship.
    /// </summary>
    public class ArenaRivalInfo : IArenaRivalInfo
    {
        public ArenaRivalInfo(EnemyInfo info)
        {
            UserID = info.t_user_status.user_id;
            UserName = info.t_user_status.name;
            Ranking = info.arena_rank;
            LeaderMSID = info.t_user_status.leader_ms_id;
            var pilots = new PilotList(info.t_user_pilot_list, info.t_user_pilot_skill_list);
            ReadOnlyDeck = new ReadOnlyDeck(
                info.t_user_deck_member.Select(row => new OtherPlayerUnit(info.t_user_ms_list.First(ms => ms.ms_id == row.ms_id), info.t_user_ms_skill_list, pilots)),
                new Ship(info.t_user_ship));
        }

        public int UserID { get; private set; }
        public string UserName { get; private set; }
        public int Ranking { get; private set; }
        public int LeaderMSID { get; private set; }
        public int TotalPower { get { return ReadOnlyDeck.Members.TotalPower; } }
        public string CountryCode { get { return ""; } }
        public ReadOnlyDeck ReadOnlyDeck { get; private set; }
    }
}

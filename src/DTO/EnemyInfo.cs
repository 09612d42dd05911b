/*
 * Server record of an arena opponent: the rank, arena and status rows, plus the deck members and
 * the unit, skill, parts, pilot and ship rows.
 */
using NCalc;

namespace DRADELOR.DTO{
    public struct  EnemyInfo {
        public int          arena_rank;
        public t_user_arena t_user_arena;

        // user ステータス
        public t_user_status        t_user_status;
        public t_user_deck_member[] t_user_deck_member;
        public t_user_ms[]          t_user_ms_list;
        public t_user_ms_skill[]    t_user_ms_skill_list;
        public t_user_parts_set[]   t_user_parts_set_list;
        public t_user_pilot[]       t_user_pilot_list;
        public t_user_pilot_skill[] t_user_pilot_skill_list;
        public t_user_ship          t_user_ship;
    }
}

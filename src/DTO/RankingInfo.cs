/*
 * One ranking entry: the arena rank, the player's country, ID and name, and the deck together with
 * the unit, parts, skill, pilot and ship rows of their team.
 */
namespace DRADELOR.DTO{
    public struct RankingInfo{
        public     int          arena_rank                      ;
        // DB t_user_status
        public     string       country_code                    ;
        public     int          user_id                         ;
        public     string       name                            ;        //10文字

        /// <summary>
        /// These are the same team row types as EnemyInfo, but without the arena row and the full
        /// status record.
        /// </summary>
        public     t_user_deck_member[ ] t_user_deck_member     ;
        public     t_user_ms[ ]          t_user_ms_list         ;

        public     t_user_parts_set[ ]   t_user_parts_set_list  ;
        public     t_user_ms_skill[ ]    t_user_ms_skill_list   ;    
        public     t_user_pilot[ ]       t_user_pilot_list      ;
        public     t_user_pilot_skill[ ] t_user_pilot_skill_list;
        public     t_user_ship           t_user_ship            ;
    }
}

/*
 * Skill row for a user's pilot, linked by a long user_pilot_id, with the skill ID and its crown
 * rank.
 */
namespace DRADELOR.DTO {
	public struct t_user_pilot_skill {
        public int    user_id      ;
        public long   user_pilot_id;
        public int    skill_id     ; // パイロットスキルID
        public int    skill_rank   ; // スキル王冠数
        public string created_at   ;
        public string updated_at   ;
	}
}

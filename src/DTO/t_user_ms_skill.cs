/*
 * Holds one unit skill at a level; the constructor copies the ids from an MSSkill master entry and
 * sets user_id to zero.
 */
using DRADELOR.Master;

namespace DRADELOR.DTO
{
	public struct t_user_ms_skill : ICharacterSkill
	{
		public int ms_id;

		public int lv;

		public int user_id { get; set; }

		public int ID => ms_id;

		public int skill_id { get; set; }

		public t_user_ms_skill(MSSkill master, int skill_lv)
			: this()
		{
			user_id = 0;
			ms_id = master.ms_id;
			skill_id = master.skill_id;
			lv = skill_lv;
		}
	}
}

/*
 * Packs a leader unit's flat fields into an OtherPlayerUnit, rebuilding a t_user_ms from them and
 * passing its one skill as a one-element array.
 */
using DRADELOR.Model;

namespace DRADELOR.DTO
{
	public struct leader_ms
	{
		public int ms_id;

		public int lv;

		public int rarity;

		public int grade;

		public t_user_ms_skill t_user_ms_skill;

		public OtherPlayerUnit GetModel()
		{
			t_user_ms_skill[] skills = new t_user_ms_skill[] { t_user_ms_skill };
			return new OtherPlayerUnit(new t_user_ms
			{
				ms_id = ms_id,
				lv = lv,
				rarity = rarity,
				grade = grade
			}, skills);
		}
	}
}

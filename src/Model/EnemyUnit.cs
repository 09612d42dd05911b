using DRADELOR.Battle;
using DRADELOR.DTO;
using DRADELOR.DTO.Quest_Start;

namespace DRADELOR.Model
{
    /// <summary>
    /// An enemy unit of a quest wave: the MS at the wave's level, grade and rarity, with no pilot.
    /// It may be a boss, may use its special skill by itself, and leaves its drops when defeated.
    /// </summary>
    public class EnemyUnit : Unit, IItemDroppable, IBoss, IAutomaticSpecialSkillUsable
    {
        public EnemyUnit(enemy enemy)
            : base(new t_user_ms { ms_id = enemy.ms_id, lv = enemy.lv, max_lv = enemy.lv, grade = enemy.grade, rarity = enemy.rarity })
        {
            EnemyID = enemy.enemy_id;
            DropList = enemy.drop_list ?? new ResourcePair[0];
            BossFlag = enemy.boss_flag == 1;
            AutomaticSpecialSkillUsable = enemy.special_skill_flag == 1;
        }

        public int EnemyID { get; private set; }
        /// <summary>The enemy data carries no wave number; 0.</summary>
        public int WaveNo { get { return 0; } }
        public ResourcePair[] DropList { get; private set; }
        public bool BossFlag { get; private set; }
        public bool AutomaticSpecialSkillUsable { get; private set; }

        protected override Pilot FindPilot(long user_pilot_id)
        {
            return new Pilot(new t_user_pilot());
        }
    }
}

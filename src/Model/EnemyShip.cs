using System.Linq;
using DRADELOR.Battle;
using DRADELOR.DTO;
using DRADELOR.DTO.Quest_Start;
using DRADELOR.SkillSystem;

namespace DRADELOR.Model
{
    /// <summary>
    /// An enemy ship of a quest wave. Without scripted actions (ActionSetID 0) it fires its normal
    /// skills in turn; it may be a boss and leaves its drops when destroyed.
    /// </summary>
    public class EnemyShip : Ship, IItemDroppable, IBoss
    {
        public EnemyShip(enemy_ship enemy_ship)
            : base(new t_user_ship { ship_id = enemy_ship.ship_id, lv = enemy_ship.lv, max_lv = enemy_ship.lv, rarity = enemy_ship.rarity })
        {
            EnemyID = enemy_ship.enemy_id;
            ActionSetID = enemy_ship.action_set_id;
            DropList = enemy_ship.drop_list ?? new ResourcePair[0];
            BossFlag = enemy_ship.boss_flag == 1;
            AttackSkillListFirst = new int[0];
            AttackSkillListLoop = SkillList.Where(s => s.SpecialType == SkillSpecialType.Normal).Select(s => s.SkillID).ToArray();
        }

        public int EnemyID { get; private set; }
        /// <summary>The enemy data carries no wave number; 0.</summary>
        public int WaveNo { get { return 0; } }
        public int ActionSetID { get; private set; }
        public int[] AttackSkillListFirst { get; private set; }
        public int[] AttackSkillListLoop { get; private set; }
        public ResourcePair[] DropList { get; private set; }
        public bool BossFlag { get; private set; }
    }
}

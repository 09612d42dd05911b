using DRADELOR.Model;

namespace DRADELOR.DTO.Quest_Start
{
    /// <summary>Enemy ship of a wave; action_set_id selects its QuestEnemyShipAction rows.</summary>
    public class enemy_ship
    {
        public int enemy_id;
        public int ship_id;
        public int lv;
        public int rarity;
        public int boss_flag;
        public int action_set_id;
        public ResourcePair[] drop_list;
    }
}

using DRADELOR.Model;

namespace DRADELOR.DTO.Quest_Start
{
    /// <summary>Enemy unit of a wave; drop_list is what it leaves when destroyed.</summary>
    public class enemy
    {
        public int enemy_id;
        public int ms_id;
        public int lv;
        public int grade;
        public int rarity;
        public int boss_flag;
        public int special_skill_flag;
        public ResourcePair[] drop_list;
    }
}

namespace DRADELOR.DTO.Quest_Start
{
    /// <summary>
    /// One wave of a quest: its time limit, enemy units and the enemy ship (null when the wave has
    /// none).
    /// </summary>
    public class Wave
    {
        public int wave_no;
        public int limit_sec;
        public enemy[] enemy_list;
        public enemy_ship enemy_ship;
    }
}

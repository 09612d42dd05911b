namespace DRADELOR.Model
{
    /// <summary>The user's record of one quest: cleared or not, and its best score (stars).</summary>
    public class Quest
    {
        public Quest(DTO.t_user_quest t_user_quest)
        {
            Update(t_user_quest);
        }

        public int QuestID { get; private set; }
        public int ClearFlag { get; private set; }
        public int Score { get; private set; }

        public void Update(DTO.t_user_quest t_user_quest)
        {
            QuestID = t_user_quest.quest_id;
            ClearFlag = t_user_quest.clear_flag;
            Score = t_user_quest.score;
        }
    }
}

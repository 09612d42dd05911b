/*
 * Keeps the user's quests as one list matched by quest id: each update refreshes quests it already
 * holds and adds the rest.
 */
using System.Collections.Generic;
using DRADELOR.DTO;

namespace DRADELOR.Model
{
    public class QuestList : CustomList<Quest>
    {
        public QuestList(IEnumerable<t_user_quest> t_user_quest_list)
        {
            Update(t_user_quest_list);
        }

        /// <summary>Merges quest records by quest id.</summary>
        public void Update(IEnumerable<t_user_quest> t_user_quest_list)
        {
            // Merge gets a match test, a factory for unmatched rows and an updater for matched
            // ones.
            Merge(t_user_quest_list, (q, row) => q.QuestID == row.quest_id, row => new Quest(row), (q, row) => q.Update(row));
        }
    }
}

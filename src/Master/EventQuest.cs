/*
 * Reads an event's quest groups from master data and links each group to its quests.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DRADELOR.Master {
    /// <summary>A quest group of an event; its quests carry its event_quest_id.</summary>
    public class EventQuest {
        public int event_quest_id, event_id, Order;
        public string Name, text_color, text_outline_color;

        /// <summary>
        /// Both colours are converted from their strings on every read.
        /// </summary>
        public Color TextColor { get { return MasterData.ToColor(text_color); } }
        public Color TextOutlineColor { get { return MasterData.ToColor(text_outline_color); } }

        public static IEnumerable<EventQuest> GetsByEventID(int event_id) {
            // Groups come back in master row order, not sorted by Order.
            return MasterData.Rows<EventQuest>().Where(r => r.event_id == event_id);
        }

        public IEnumerable<Quest> Quests {
            // The quests are filtered from Quest.All by group id and sorted by their order, again
            // on every read.
            get { return Quest.All.Where(q => q.event_quest_id == event_quest_id).OrderBy(q => q.order); }
        }
    }
}

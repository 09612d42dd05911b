/*
 * Reads an event's how-to-play pages from the master rows held by MasterData.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DRADELOR.Master {
    /// <summary>One how-to-play page of an event; CatchCopy lines are comma separated.</summary>
    public class EventDescription {
        public int event_id, page;
        public string Sentence, CatchCopy, ImagePath, catch_copy_color;

        /// <summary>
        /// The colour string is converted by MasterData.ToColor on every read.
        /// </summary>
        public Color CatchCopyColor { get { return MasterData.ToColor(catch_copy_color); } }

        public static IEnumerable<EventDescription> Gets(int event_id) {
            // Pages come back sorted by page number, and the sequence is empty when the event has
            // none.
            return MasterData.Rows<EventDescription>().Where(r => r.event_id == event_id).OrderBy(r => r.page);
        }
    }
}

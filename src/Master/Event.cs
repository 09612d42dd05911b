using System;
using System.Collections.Generic;
using System.Linq;

namespace DRADELOR.Master {
    /// <summary>
    /// An event. val_ch_1 is the banner name; val_ch_2..5 are the name colour, name outline,
    /// term colour and term outline (HTML colours).
    /// </summary>
    public class Event {
        public int event_id;
        public string event_name, val_ch_1, val_ch_2, val_ch_3, val_ch_4, val_ch_5;
        public DateTime start_date, end_date;

        public static Event Get(int event_id) {
            return MasterData.Rows<Event>().FirstOrDefault(r => r.event_id == event_id);
        }

        public static IEnumerable<Event> All { get { return MasterData.Rows<Event>(); } }

        public bool IsAvailable(DateTime now) {
            return start_date <= now && now < end_date;
        }
    }
}

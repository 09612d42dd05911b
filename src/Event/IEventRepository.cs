/*
 * Looks up master events by ID, by what is current at a given time, or by what is current and
 * matches any listed type.
 */
using System;
using System.Collections.Generic;
using DRADELOR.Master;

namespace DRADELOR.Event {
    public interface IEventRepository {
        DRADELOR.Master.Event Get( int eventId );

        IEnumerable<DRADELOR.Master.Event> GetCurrentEvent(DateTime now);
        IEnumerable<DRADELOR.Master.Event> GetCurrentEventByEventType(DateTime now, params EventType[] types);
    }

}

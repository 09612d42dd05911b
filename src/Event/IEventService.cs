/*
 * Event queries, each evaluated at a caller-supplied time: stamina, discount and story
 * challenge-count events, which situations have events, events for one situation, current event
 * quests, and the event for an area number.
 */
using System;
using System.Collections.Generic;

using DRADELOR.Master;

namespace DRADELOR.Event {
    public interface IEventService {
        StaminaEvent FindStaminaEvent( QuestMissionMode questMode, DateTime now );

        RateChangeEvent FindDiscountEvent( EventType type, DateTime now );

        IEnumerable<EventSituation> CheckEvent( DateTime now, params EventSituation[] situations );

        IEnumerable<DRADELOR.Master.Event> FindBySituation( DateTime now, EventSituation situation );

        StoryChallengeCountEvent FindChallengeCountEvent( DateTime now );

        IEnumerable<DRADELOR.Master.Event> FindCurrentEventQuest(DateTime now);

        DRADELOR.Master.Event FindEventByAreaNo(int areaNo, DateTime now);
    }

}

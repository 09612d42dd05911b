/*
 * Tracks one daily mission and exposes a per-second countdown of the seconds left until it closes.
 * The close time comes from whichever arrived last: unlocked_at plus
 * Constants.DailyMissionOpenSeconds, or a campaign limit date. Switch discards the previous
 * countdown whenever a new close time arrives. A null close time yields 0, which IsClosed reads as
 * closed. Name, Order and ObjectID come from master data looked up by the mission ID.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using DRADELOR.DTO;
using UniRx;
using DRADELOR.Master;

namespace DRADELOR.Model
{
    public class DailyMission : IDisposable
    {
        public DailyMission(t_user_daily_mission t_user_daily_mission)
        {
            // The field initializers for unlockedAt and campaignLimitDate run before this body, so
            // both already exist here. Each emits its current null value at once, so RemainingTime
            // starts at 0 until Update supplies unlocked_at.
            RemainingTime = Observable
                .Merge(unlockedAt.Select(t => t != null? DateTime.Parse(t).AddSeconds(Constants.DailyMissionOpenSeconds): (DateTime?)null), campaignLimitDate)
                .Select( closeAtNullable =>
                {
                    if(closeAtNullable == null)
                    {
                        return Observable.Return( 0 );
                    }
                    var closeAt = closeAtNullable.Value;
                    // Emits right away and then every second, and the inner stream completes once
                    // it reaches 0. Example: 30.7 seconds before closeAt gives 30, since the cast
                    // drops the fraction.
                    return Observable.Create<int>( observer =>
                    {
                        return Observable
                            .Timer(TimeSpan.FromSeconds(0), TimeSpan.FromSeconds(1))
                            .StartWith(0L)
                            .Select( _ =>
                            {
                                var now = TimeEx.NowDateTime();
                                if( now < closeAt )
                                {
                                    return (int)(closeAt - now).TotalSeconds;
                                }
                                else
                                {
                                    return 0;
                                }
                            })
                            .Subscribe( remaining =>
                            {
                                observer.OnNext( remaining );
                                if( remaining <= 0)
                                {
                                    observer.OnCompleted();
                                }
                            },
                            observer.OnError,
                            observer.OnCompleted
                        );
                    });
                })
                .Switch()
                .ToReadOnlyReactiveProperty();
            // Must run after RemainingTime is built so the pipeline sees the real unlocked_at
            // value.
            Update(t_user_daily_mission);
        }

        public int DailyMissionID { get; private set; }
        public ReadOnlyReactiveProperty<int> RemainingTime { get; private set; }
        public string Name { get { return master.name;} }
        public int Order { get { return master.order;} }
        public int ObjectID { get { return master.object_id;} }
        public bool IsClosed { get { return RemainingTime.Value == 0; } }
        ReactiveProperty<DateTime?> campaignLimitDate = new ReactiveProperty<DateTime?>();
        ReactiveProperty<string> unlockedAt = new ReactiveProperty<string>();
        DRADELOR.Master.DailyMission master { get { return DRADELOR.Master.DailyMission.Get(DailyMissionID); } }

        public void Update(DRADELOR.DTO.t_user_daily_mission t_user_daily_mission)
        {
            DailyMissionID = t_user_daily_mission.daily_mission_id;
            unlockedAt.Value = t_user_daily_mission.unlocked_at;
        }
        public void SetCampaignLimitDate(System.DateTime campaignLimitDate){
            this.campaignLimitDate.Value = campaignLimitDate;
        }

        public void Dispose()
        {
            RemainingTime.Dispose();
            campaignLimitDate.Dispose();
            unlockedAt.Dispose();
        }
    }
}

using System;
using DRADELOR.DTO;
using UniRx;

namespace DRADELOR.MissionMap
{
    /// <summary>Where the player's LINE friends are on an area's stages, as the server tells.</summary>
    public class FriendQuestProgressManager
    {
        public static FriendQuestProgressManager Instance { get; } = new FriendQuestProgressManager();

        public IObservable<Friend_GetQuestProgress> Get(int areaNo)
        {
            return API.Friend_GetQuestProgress(areaNo).Select(r => r.Response);
        }
    }
}

/*
 * Friend-stamina popup variant that lists friends' progress on one quest area, created under the
 * Camera object at the origin. SetQuestInfo stores the quest and area that GetFriendListAsync
 * sends, so it has to run before a list is fetched. EasyTouch input is off while the popup is
 * stacked.
 */
using System;
using System.Linq;
using DRADELOR.Mixin;
using DRADELOR.DTO;
using DRADELOR.MyPage.UI;
using UniRx;

namespace DRADELOR.MissionMap
{
    public class MissionFriendPopup : FriendStaminaPopup
    {
        private int quest_id;
        private int area_no;

        public static MissionFriendPopup Create()
        {
            var prefab = Assets.Load<UnityEngine.GameObject>("Prefabs/UI/MissionMap/MissionFriendPopup");
            var instance = UnityEngine.Object.Instantiate(prefab);
            instance.transform.SetParent(UnityEngine.GameObject.Find("Camera").transform, false);
            instance.transform.localScale = UnityEngine.Vector3.one;
            instance.transform.localPosition = UnityEngine.Vector3.zero;
            return instance.GetComponent<MissionFriendPopup>();
        }

        protected override int DefaultSpaceCount { get { return 0; } }

        public MissionFriendPopup SetQuestInfo(int quest_id,int area_no)
        {
            this.quest_id = quest_id;
            this.area_no = area_no;
            return this;
        }

        protected override IObservable<UniRx.Unit> GetFriendListAsync(int page)
        {
            // Each subscription sends one request and ignores page. The response goes to
            // friendList.Update and loadedPageNum is pinned to 1, so the list counts as a single
            // loaded page. Errors and completion pass straight to the observer.
            return UniRx.Observable.Create<UniRx.Unit>(observer => API.Friend_GetQuestProgressDetail(quest_id,area_no)
                .Select(r => r.Response)
                .Subscribe(r =>
                {
                    loadedPageNum = 1;
                    friendList.Update(r);
                    observer.OnNext(UniRx.Unit.Default);
                }, observer.OnError, observer.OnCompleted));
        }

        /// <summary>
        /// スタックされた時に呼ばれるイベント
        /// </summary>
        protected override void OnStacked()
        {
            base.OnStacked();
            // Stays off until OnUnstacked enables it again.
            EasyTouch.SetEnabled(false);
        }

        /// <summary>
        /// スタックが外れた時に呼ばれるイベント
        /// </summary>
        protected override void OnUnstacked()
        {
            base.OnUnstacked();
            EasyTouch.SetEnabled(true);
        }
    }
}

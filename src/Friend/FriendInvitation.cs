/*
 * Shows the LINE friends the user can invite, loads them page by page as the list scrolls, and
 * draws a reward gauge with invite-count milestones. Initialize runs once, on the first OnStacked.
 * For guest logins it only offers a re-login popup. Otherwise writing lastPageNum starts
 * UpdateFriendListAsync, which stores the response in friendList and in the rewardID, coinAmount
 * and totalInvitation properties that redraw the gauge and labels, and then Render builds the
 * icons. Update asks for the next page near the scroll end, and clicking an icon leads through a
 * confirm popup to an invite and a reload of the loaded page.
 */
using DRADELOR.FSM;
using DRADELOR.MyPage;
using DRADELOR.Model;
using DRADELOR.Tutorial;
using DRADELOR.UI;
using DRADELOR.Master;
using DRADELOR.DTO;
using System;
using System.Linq;
using SydaBex;
using SydaBex.Line;
using UniRx;
using UnityEngine;

namespace DRADELOR.Friend
{
    public class FriendInvitation : UIPopup
    {
        [SerializeField] UIGrid friendIconGrid;
        [SerializeField] UIScrollView scrollView;
        [SerializeField] InviteFriendIcon friendIconPrefab;

        [SerializeField] Transform rewardIconGauge;
        [SerializeField] InviteRewardIcon rewardIconPrefab;
        [SerializeField] UILabel rewardCoinLabel;
        [SerializeField] UILabel invitedFrinedCntLabel;

        [SerializeField] HeaderTitleBack header;

        [SerializeField] GameObject NoFriendText;
        [SerializeField] GameObject NeedLoginText;
        [SerializeField] UIButton btnLineLogin;

        [SerializeField] GameObject gaugeObjects;

        private UIPanel scrollPanel;
        /// <summary>
        /// Render treats index i of this list as the data for icon i; Count sizes the icons, and
        /// TotalCount and TotalPage stop paging in Update.
        /// </summary>
        private LineFriendList friendList = new LineFriendList();

        /// <summary>
        /// Icons created so far; Render only adds to it and never removes, so it can hold more
        /// icons than friendList has entries.
        /// </summary>
        private ReactiveCollection<InviteFriendIcon> items = new ReactiveCollection<InviteFriendIcon>();

        /// <summary>
        /// Writing a new page number here starts a fetch through the pipeline in Initialize;
        /// writing the same value again fires nothing, because ReactiveProperty skips equal values.
        /// </summary>
        private ReactiveProperty<int> lastPageNum = new ReactiveProperty<int>(0);
        private ReactiveProperty<int> coinAmount = new ReactiveProperty<int>(0);
        /// <summary>
        /// Zero means no reward set is known yet; each pipeline reading it filters zero out.
        /// </summary>
        private ReactiveProperty<int> rewardID = new ReactiveProperty<int>();
        private ReactiveProperty<int> totalInvitation = new ReactiveProperty<int>();

        /// <summary>
        /// Local x of the last icon after the grid repositions; Update compares the scroll clip
        /// offset against it.
        /// </summary>
        private float lastItemX;
        /// <summary>
        /// Set only after a page loads, so Update and the post-invite refresh work from the last
        /// page actually received.
        /// </summary>
        private int loadedPageNum;

        /// <summary>
        /// Guards Initialize against wiring subscriptions twice and keeps Update idle until they
        /// exist.
        /// </summary>
        private bool initialized;

        public static FriendInvitation Create()
        {
            var go = UnityEngine.Object.Instantiate(Assets.Load<GameObject>("Prefabs/UI/Friend/FriendInvitation"));
            // Passing false keeps the prefab's local layout under the camera instead of keeping
            // its world position.
            go.transform.SetParent(GameObject.Find("UI Root/Camera").transform, false);
            go.transform.localScale = Vector3.one;
            return go.GetComponent<FriendInvitation>();
        }

        void Awake()
        {
            // Each reactive field is tied to this component's lifetime, so its subscriptions are
            // disposed when the popup is destroyed.
            scrollPanel = scrollView.GetComponent<UIPanel>();
            friendList.AddTo(this);
            items.AddTo(this);
            lastPageNum.AddTo(this);
            coinAmount.AddTo(this);
            rewardID.AddTo(this);
            totalInvitation.AddTo(this);
        }

        protected override void OnStacked()
        {
            base.OnStacked();
            scrollView.ResetPosition();

            // The page pipeline subscribes in Initialize and gets this current value at once, so
            // page 1 loads on first show; if 1 is already set, a later OnStacked fetches nothing.
            lastPageNum.Value = 1;
            Initialize();
        }

        void Initialize()
        {
            if (initialized)
            {
                return;
            }

            initialized = true;

            header.OnClickedBack
                .Subscribe(_ => Pop())
                .AddTo(this);

            rewardCoinLabel.gameObject.SetActive(false);
            gaugeObjects.SetActive(false);

            // Guests get no friend fetch and no gauge; NeedLoginText and the login button are the
            // only active paths.
            if (APIManager.Instance.LoginType == LoginType.GUEST)
            {
                NeedLoginText.SetActive(true);

                var loginConfirmPopup = ConfirmPopup.Create()
                                    .SetMessage(Localization.Get("lbl_friend_linefriend2"))
                                    .SetPositiveLabel(Localization.Get("lbl_friend_rerogin"))
                                    .SetNegativeLabel(Localization.Get("lbl_common_cancel"));

                // Confirming the popup calls HTTPRequestUtil.ResetToStart, while cancelling pops
                // this popup.
                loginConfirmPopup.OnYes.Subscribe(_ =>
                {
                    HTTPRequestUtil.ResetToStart();
                }).AddTo(this);

                loginConfirmPopup.OnNo.Subscribe(_ => Pop()).AddTo(this);

                btnLineLogin.OnClickAsObservable().Subscribe(_ => Push(loginConfirmPopup)).AddTo(this);

                rewardCoinLabel.text = null;
                invitedFrinedCntLabel.text = string.Format(Localization.Get("lbl_friend_pasnow"), 0);
            }
            else
            {
                NeedLoginText.SetActive(false);

                // 報酬が存在する招待件数 / 報酬をもらえる招待件数
                var gaugeMaxCnt = rewardID
                                    .Where(id => id != 0)
                                    .Select(id => InviteReward.GetsByRewardID(id))
                                    .Select(rewards => rewards.Max(r => r.invite_cnt))
                                    .ToReadOnlyReactiveProperty()
                                    .AddTo(this);

                // 報酬コインの個数を表示
                coinAmount.SubscribeToText(rewardCoinLabel, coin => string.Format(Localization.Get("lbl_friend_innovation2"), coin)).AddTo(this);

                // ゲージのアイコンとポイントを表示
                rewardID
                    .Where(id => id != 0)
                    .Select(id => InviteReward.GetsByRewardID(id))
                    .Where(rewards => rewards != null)
                    .CombineLatest(totalInvitation, (rewards, totalInvitationCount) => new { rewards = rewards, totalInvitationCount = totalInvitationCount })
                    .Subscribe(anon =>
                    {
                        // This re-runs whenever the reward set or the invite count changes,
                        // rebuilding every milestone icon from scratch.
                        var rewards = anon.rewards;
                        var totalInvitationCount = anon.totalInvitationCount;

                        // 子要素を全部消す
                        foreach (Transform childElement in rewardIconGauge)
                        {
                            GameObject.Destroy(childElement.gameObject);
                        }

                        foreach (var reward in rewards)
                        {
                            var icon = UIUtils.MakePrefab(rewardIconPrefab.gameObject, rewardIconGauge).GetComponent<InviteRewardIcon>();
                            // A milestone counts as reached once totalInvitationCount is at or
                            // above its invite_cnt.
                            icon.SetReward(reward, reward.invite_cnt <= totalInvitationCount);
                            // The gauge spans 600 units (1800 / 3), so a milestone at 5 invites
                            // with a maximum of 10 sits at x = 300. This reads gaugeMaxCnt.Value,
                            // so it relies on gaugeMaxCnt having taken the new rewardID first.
                            icon.transform.localPosition = new Vector3(1800 / 3.0f * ((float)reward.invite_cnt / gaugeMaxCnt.Value), 15, icon.transform.localPosition.z);
                        }
                    })
                    .AddTo(this);

                // ゲージ
                // gaugeMaxCnt > totalInvitationの場合はtotalInvitationを使用する
                totalInvitation.CombineLatest(gaugeMaxCnt, (cnt, max) => (cnt <= max ? (float)cnt : (float)max) / max)
                               .Subscribe(gauge => rewardIconGauge.GetComponent<UIWidget>().SetDimensions((int)((1800 / 3.0f) * gauge), 44))
                               .AddTo(this);

                // 友達招待回数
                totalInvitation.Subscribe(cnt => invitedFrinedCntLabel.text = string.Format(Localization.Get("lbl_friend_pasnow"), cnt)).AddTo(this);

                // Each page number starts its own fetch. The loading overlay is hidden in Finally
                // on success and on error, and Render runs after every page that loads.
                lastPageNum
                    .SelectMany(page => Observable.Create<int>(observer =>
                    {
                        Loading.Instance.Show(false);
                        return UpdateFriendListAsync(page).Finally(() =>
                        {
                            Loading.Instance.Hide();
                        }).Select(_ => page).Subscribe(observer);
                    }))
                    .Subscribe(page =>
                    {
                        Render();
                    })
                    .AddTo(this);

                var confirmPopup = InviteConfirmPopup.Create();
                var resultPopup = InviteResultPopup.Create();
                // Shared by the click and invite closures: a click sets it, and the confirm
                // popup's invite acts on it.
                LineFriend selectedFriend = null;

                var alertPopup = AlertPopup.Create()
                .SetMessage(Localization.Get("lbl_friend_invitation_limit_popup"));

                Observable.Merge(alertPopup.OnYes, alertPopup.OnClose)
                          .Subscribe(_ => Pop())
                          .AddTo(this);

                // Each time the icon count changes, the click streams of all current icons are
                // merged again; Switch drops the old merge, so every icon is heard once. Passing
                // false skips an initial count, because the icons are created later.
                items
                    .ObserveCountChanged(false)
                    .Select(_ => { return Observable.Merge(items.Select(item => item.OnClicked)); })
                    .Switch()
                    .Subscribe(friend =>
                    {
                        var restCount = LocalUser.Instance.RestFriendInvitationCount.Value;
                        // With no invites left, the limit alert opens instead of the confirm
                        // popup.
                        if (restCount > 0)
                        {
                            selectedFriend = friend;
                            Push(confirmPopup);
                        }
                        else
                        {
                            Push(alertPopup);
                        }
                    })
                    .AddTo(this);

                confirmPopup.OnInviteClicked
                        .SelectMany(_ => Observable.Create<ResourcePair[]>(observer =>
                        {
                            Loading.Instance.Show(false);
                            // After the invite, the page last loaded is fetched again so the icons
                            // show the new invite state; the reward array from the invite is
                            // passed on unchanged.
                            return selectedFriend
                                .InviteAsync()
                                .SelectMany(reward => UpdateFriendListAsync(loadedPageNum).Select(__ => reward))
                                .Finally(() =>
                                {
                                    Loading.Instance.Hide();
                                }).Subscribe(observer);
                        }))
                        .Subscribe(rewards =>
                        {
                            Render();

                            // ここでもらったプレボを加算する
                            if (rewards.Any())
                            {
                                Debug.Log("フレンド招待からプレボになんかが付与された");
                                if (MyPageManager.Instance != null)
                                {
                                    MyPageManager.Instance.PresentBoxCount.Value += 1;
                                }
                            }

                            Push(resultPopup);
                        })
                        .AddTo(this);

                confirmPopup.OnCloseClicked
                    .Subscribe(_ => Pop())
                    .AddTo(this);
            }
        }

        /// <summary>
        /// Grows the icon pool to the friend count and fills the icons in order. An empty list only
        /// shows NoFriendText and leaves existing icons as they are. The coin label and gauge,
        /// hidden in Initialize, appear from the first render on.
        /// </summary>
        void Render()
        {
            if (friendList.Count == 0)
            {
                NoFriendText.SetActive(true);
            }
            else
            {
                NoFriendText.SetActive(false);

                if (items.Count < friendList.Count)
                {
                    var newIconCount = friendList.Count - items.Count;
                    for (var i = 0; i < newIconCount; i++)
                    {
                        var item = UIUtils.MakePrefab(friendIconPrefab.gameObject, friendIconGrid.transform).GetComponent<InviteFriendIcon>();
                        items.Add(item);
                    }
                    friendIconGrid.Reposition();

                    // This is read after Reposition, because the grid assigns icon positions only
                    // then.
                    lastItemX = items.Last().transform.localPosition.x;
                }

                for (var i = 0; i < items.Count; i++)
                {
                    if (i < friendList.Count)
                    {
                        items[i].SetFriend(friendList[i]);
                    }
                }
            }

            rewardCoinLabel.gameObject.SetActive(true);
            gaugeObjects.SetActive(true);
        }

        void Update()
        {
            if (initialized != true) return;
            // Loads more once the clip offset plus 600 passes the last icon. With lastItemX 1500,
            // an offset of 950 gives 1550 and asks for loadedPageNum + 1. Later frames write the
            // same number, which fires nothing until that page loads and moves lastItemX.
            if (scrollPanel.gameObject.activeSelf == true &&
                scrollPanel.clipOffset.x + 600f > lastItemX)
            {
                // 次のページがあるなら取得
                if (items.Count != friendList.TotalCount)
                {
                    var nextPage = loadedPageNum + 1;
                    // Pages beyond TotalPage are never requested.
                    if (nextPage > friendList.TotalPage)
                    {
                        return;
                    }

                    lastPageNum.Value = nextPage;
                }
            }
        }

        IObservable<UniRx.Unit> UpdateFriendListAsync(int page)
        {
            // Pages count from 1; 0 and negative numbers throw before any request.
            if (page <= 0) throw new ArgumentOutOfRangeException();

            // The request is sent only when the result is subscribed. State is stored before
            // OnNext, so Render and the gauge pipelines see the new page's data.
            return Observable.Create<UniRx.Unit>(observer =>
            {
                var requestObservable = API.Friend_GetInviteeFriendList(page).Select(r => r.Response);

                return requestObservable
                    .Subscribe(r =>
                    {
                        loadedPageNum = page;

                        friendList.Update(r);

                        rewardID.Value = r.reward_id;
                        coinAmount.Value = r.coin_amount;
                        totalInvitation.Value = r.total_invitation;

                        observer.OnNext(UniRx.Unit.Default);
                    }, observer.OnError, observer.OnCompleted);
            });
        }
    }
}

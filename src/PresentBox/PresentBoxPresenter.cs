/*
 * Drives the present box screen as a state. On entry it selects the Present section, and on the
 * first entry only it wires reactive bindings for the page labels, page buttons, receive-all,
 * per-cell receive and the empty message. Every entry then shows the header and panel, hides the
 * side menu and loads page 1. LoadPresentsAtPage fetches one page and refreshes the page counts,
 * the shared present count and the grid. ReceivePresentsAsync sends present ids, applies the
 * returned user data to LocalUser and splits the request into received and not received, and the
 * result popups come from PopupLocator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRADELOR.Common.UI;
using DRADELOR.FSM;
using DRADELOR.Growthy;
using DRADELOR.Model;
using DRADELOR.MyPage;
using DRADELOR.MyPage.UI;
using DRADELOR.UI;
using UniRx;
using UnityEngine;

namespace DRADELOR.PresentBox {
    public class PresentBoxPresenter : StateMonoBehaviour {
        [SerializeField]
        private Animator sideMenuAnimator;

        [SerializeField]
        private PresentBoxContainer presentBoxContainer;

        [SerializeField]
        private UILabel MaxPageLabel;

        [SerializeField]
        private UILabel PresentBoxPageLabel;

        [SerializeField]
        private UIButton ReceiveAllBtn;

        [SerializeField]
        private UIButton PageNextBtn;

        [SerializeField]
        private UIButton PagePrevBtn;

        [SerializeField]
        private PresentBoxPanel presentBoxPanel;

        [SerializeField]
        private MyPageHeaderNavigation header;

        [SerializeField]
        private HeaderCurrencyPresenter headerCurrencyPresenter;

        [SerializeField]
        private UILabel EmptyMessageLabel;

        /// <summary>
        /// Holds only the presents of the most recently loaded page, and receive-all sends exactly
        /// this list.
        /// </summary>
        private PresentList presentList = new PresentList();

        /// <summary>
        /// The 1-based page number on screen; each load clamps it to maxPage, so it is 0 when the
        /// box is empty.
        /// </summary>
        private ReactiveProperty<int> currentPage = new ReactiveProperty<int>();

        /// <summary>
        /// Page count derived from the server's total present count.
        /// </summary>
        private ReactiveProperty<int> maxPage = new ReactiveProperty<int>();

        /// <summary>
        /// Reset on each entry and set when the header's home or back button is clicked.
        /// </summary>
        public bool IsCancel { get; private set; }

        protected override void Awake() {
            base.Awake();
            // Ties both reactive properties to this component's lifetime so they are disposed with
            // it.
            currentPage.AddTo(this);
            maxPage.AddTo(this);
        }

        protected override void OnBehaviourStateEnter(State from, ITransition via) {
            base.OnBehaviourStateEnter(from, via);
            MyPageManager.Instance.Section.Value = Section.Present;
            IsCancel = false;
            headerCurrencyPresenter.SetStaminaRecoverStatusVisiblity(false);
            // Every subscription below is bound to the component's lifetime with AddTo, so they
            // are made only once; wiring them again on each entry would run every handler several
            // times.
            if (isFirstActivation) {
                Observable.Merge(header.HomeButtonClicked, new IObservable<UniRx.Unit>[]{ header.OnClickedBack })
                    .Subscribe(_ => {
                    IsCancel = true;
                }).AddTo(this);
                currentPage.Subscribe(delegate (int p) {
                    PresentBoxPageLabel.text = p.ToString();
                }).AddTo(this);
                maxPage.Subscribe(delegate (int p) {
                    MaxPageLabel.text = p.ToString();
                }).AddTo(this);
                // Emits on each change of either page value; both start at 0, so it fires
                // immediately.
                var pages = Observable.CombineLatest(currentPage, maxPage, (int current, int max) => new {
                    current,
                    max
                });
                // Next is visible while later pages exist, as on page 2 of 3.
                pages.Select(p => p.current < p.max).Subscribe(delegate (bool isActive) {
                    PageNextBtn.gameObject.SetActive(isActive);
                }).AddTo(this);
                // Prev is visible from page 2 on. The click handler below also drops targets
                // outside 1 to maxPage, so page 0 or a page past the end is never requested.
                pages.Select(p => 1 < p.current).Subscribe(delegate (bool isActive) {
                    PagePrevBtn.gameObject.SetActive(isActive);
                }).AddTo(this);

                // Move Page processing 
                // Left button and Right button
                Observable.Merge(PageNextBtn.OnClickAsObservable().Select(_ => 1),
                        PagePrevBtn.OnClickAsObservable().Select(_ => -1))
                    .Select(delta => currentPage.Value + delta)
                    .Where(nextPage => 0 < nextPage && !(nextPage > maxPage.Value))
                    .Subscribe(nextPage => { LoadPresentsAtPage(nextPage); })
                    .AddTo(this);

                // Receive Processing /Present Box Batch 
                ReceiveAllBtn.OnClickAsObservable()
                    .ThrottleFirst(TimeSpan.FromSeconds(2f))
                    .Where(_ => 0 < presentList.Count)
                    .Select(_ => presentList)
                    .SelectMany((IEnumerable<Present> list) => ReceivePresentsAsync(list))
                    .Subscribe(delegate (ReceiveResult result) {
                        // Receive-all ignores clicks within 2 seconds of the last accepted one and
                        // sends nothing when the list is empty. A received popup and a
                        // not-received popup may both be shown for one reply.
                        if (0 < result.Received.Count()) {
                            ShowReceiveAllItemPopup(result.Received);
                        }
                        // When both apply, this popup is pushed after the received one.
                        if (0 < result.NotReceived.Count()) {
                            ShowNotReceivedPopup(result.NotReceived);
                        }
                        // Page 1 is reloaded after every reply, which also refreshes maxPage, the
                        // grid and the shared count.
                        LoadPresentsAtPage(1);
                    }).AddTo(this);

                // Individual acceptance processing
                presentBoxContainer.OnPresentClicked
                    .ThrottleFirst(TimeSpan.FromSeconds(2f))
                    .SelectMany((Present present) => ReceivePresentsAsync(new Present[]{ present }))
                    .Subscribe(delegate (ReceiveResult result) {
                    // Each click sends one present, so at most one comes back as received and
                    // First is that one.
                    if (0 < result.Received.Count()) {
                        ShowReceiveSingleItemPopup(result.Received.First());
                    }
                    if (0 < result.NotReceived.Count()) {
                        ShowNotReceivedPopup(result.NotReceived);
                    }
                    LoadPresentsAtPage(1);
                }).AddTo(this);
                // The shared count, set by LoadPresentsAtPage, shows the empty message and
                // disables receive-all when it is zero.
                MyPageManager.Instance.PresentBoxCount.Subscribe(delegate (int cnt) {
                    EmptyMessageLabel.gameObject.SetActive(cnt == 0);
                    ReceiveAllBtn.isEnabled = !(cnt == 0);
                }).AddTo(this);
            }
            // The steps from here run on every entry, not only the first.
            header.Show(0.3f);
            header.SetTitle(Localization.Get("lbl_mypage_present"));
            presentBoxPanel.Open();
            sideMenuAnimator.SetBool("Hide", true);
            // Each entry starts again at page 1; the page from the last visit is not kept.
            LoadPresentsAtPage(1);
        }

        protected override void OnBehaviourStateExit(State to, ITransition via) {
            base.OnBehaviourStateExit(to, via);
            presentBoxPanel.Hide();
        }

        private void LoadPresentsAtPage(int page) {
            // The overlay is hidden in Finally, so it clears on success, on error and on disposal.
            Loading.Instance.Show(false);
            API.Presentbox_Index(page, Constants.PresentBoxLimit)
                .Finally(delegate {
                Loading.Instance.Hide();
            })
                .Subscribe(delegate (RequestObject<DTO.PresentBox_Index> r) {
                    // The float cast avoids integer division; with a limit of 10, 25 presents give
                    // 3 pages and 0 presents give 0.
                    maxPage.Value = Mathf.CeilToInt((float)r.Response.present_cnt / Constants.PresentBoxLimit);
                    // Clamps the shown page number, so a request for page 4 of 3 shows 3, and an
                    // empty box shows 0.
                    currentPage.Value = Mathf.Min(page, maxPage.Value);
                    MyPageManager.Instance.PresentBoxCount.Value = r.Response.present_cnt;
                    // Clearing first leaves only this page's presents in the list.
                    presentList.Clear();
                    presentList.Update(r.Response.t_user_present_box);
                    presentBoxContainer.LoadPresentGrid(presentList);
            }).AddTo(this);
        }

        private IObservable<ReceiveResult> ReceivePresentsAsync(IEnumerable<Present> presents) {
            // Nothing is sent until the observable is subscribed, which SelectMany does once per
            // accepted click; disposing it disposes the API subscription.
            return Observable.Create<ReceiveResult>(delegate (IObserver<ReceiveResult> observer) {
                Loading.Instance.Show(false);
                // Only the present ids are sent to the server.
                return API.Presentbox_Receive(presents.Select((Present present) => present.PresentId).ToArray<int>())
                    .Finally(delegate {
                        Loading.Instance.Hide();
                })
                    .Subscribe(delegate (RequestObject<DTO.PresentBox_Receive> r) {
                        // Every user collection returned in the response is applied to LocalUser
                        // before the result is reported.
                        LocalUser.Instance.Update(r.Response.t_user_status);
                        LocalUser.Instance.UserMSList.Update(r.Response.t_user_ms_list);
                        LocalUser.Instance.UserMSList.Update(r.Response.t_user_ms_skill_list);
                        LocalUser.Instance.UserParts.Update(r.Response.t_user_parts_list);
                        LocalUser.Instance.UserPilotList.Update(r.Response.t_user_pilot_list);
                        LocalUser.Instance.UserPilotList.Update(r.Response.t_user_pilot_skill_list);
                        LocalUser.Instance.UserShipList.Update(r.Response.t_user_ship_list);
                        LocalUser.Instance.UserItems.Update(r.Response.t_user_item_list);
                        LocalUser.Instance.UserArena.Update(r.Response.t_user_arena);
                        GuidePush.ShowGuidePush(r.Response.cleared_guidepost);

                        // A present counts as received when its id is in the response's
                        // t_user_present_box: sending 3 and 5 and getting back only 3 gives
                        // received [3] and notReceived [5].
                        List<int> idList = r.Response.t_user_present_box.Select(p => p.id).ToList();
                        var received = new List<Present>();
                        var notReceived = new List<Present>();
                        foreach (Present present in presents) {
                            if (idList.Contains(present.PresentId)) {
                                received.Add(present);
                            } else {
                                notReceived.Add(present);
                            }
                        }
                        // Only the received presents are passed to Growthy.Event.
                        Growthy.Event.PresentBox_Receive(received, r.Response);
                        // A single result is emitted, and errors and completion are forwarded from
                        // the API observable.
                        observer.OnNext(new ReceiveResult(received, notReceived));
                    }, observer.OnError, observer.OnCompleted);
            });
        }

        private void ShowReceiveAllItemPopup(IEnumerable<Present> list) {
            // Take(1) pops the popup on the first click and then ends that subscription.
            ReceiveResultPopup popup = PopupLocator.Instance.Get<ReceiveResultPopup>();
            popup.Init(list.Select((Present r) => r.ResourcePair));
            popup.OnYesClicked.Take(1).Subscribe(delegate (UniRx.Unit _) {
                UIPopup.Pop(1);
            }).AddTo(this);
            SoundManager.Instance.PlaySE("20026");
            UIPopup.Push(popup);
        }

        private void ShowReceiveSingleItemPopup(Present present) {
            SoundManager.Instance.PlaySE("20026");

            // Special presents use the early confirmation popup; all others use the basic one.
            if (present.IsSpecialPresent) {
                EarlyConfirmationPopup popup = PopupLocator.Instance.Get<EarlyConfirmationPopup>();
                popup.Init(present.ResourcePair);
                popup.OnYesClicked.Take(1).Subscribe(delegate (UniRx.Unit _) {
                    UIPopup.Pop(1);
                }).AddTo(this);
                UIPopup.Push(popup);
            } else {
                BasicConfirmationPopup popup = PopupLocator.Instance.Get<BasicConfirmationPopup>();
                popup.Init(present);
                popup.OnYesClicked.Take(1).Subscribe(delegate (UniRx.Unit _) {
                    UIPopup.Pop(1);
                }).AddTo(this);
                UIPopup.Push(popup);
            }
        }

        private void ShowNotReceivedPopup(IEnumerable<Present> notReceived) {
            ConfirmationExpirationPopup popup = PopupLocator.Instance.Get<ConfirmationExpirationPopup>();
            popup.Init(notReceived);
            popup.OnYesClicked.Take(1).Subscribe(delegate (UniRx.Unit _) {
                UIPopup.Pop(1);
            }).AddTo(this);
            UIPopup.Push(popup);
        }

        /// <summary>
        /// Pairs the requested presents that came back as received with those that did not, each in
        /// request order.
        /// </summary>
        private struct ReceiveResult {
            public readonly IEnumerable<Present> Received;
            public readonly IEnumerable<Present> NotReceived;

            public ReceiveResult(IEnumerable<Present> received, IEnumerable<Present> notReceived) {
                this.Received = received;
                this.NotReceived = notReceived;
            }
        }
    }
}

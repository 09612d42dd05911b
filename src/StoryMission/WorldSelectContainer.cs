/*
 * Builds and runs the horizontal world carousel. The first call to Init creates one WorldItem per
 * series in the grid and wires the centering and drag callbacks; each call rebinds the arrow
 * buttons. When NGUI centers an item, OnCenterCallback plays a sound if the world changed,
 * refreshes the description panels and sets the animator's "WorldInfo" flag; starting a drag
 * clears that flag. Clicking the centered, accessible item publishes its series id through
 * SelectedWorld.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DRADELOR.Master;
using DRADELOR.UI;
using UniRx;
using UnityEngine;

namespace DRADELOR.StoryMission
{
    /// <summary>
    /// ワールドを選択するUI。
    /// </summary>
    [RequireComponent(typeof(UICenterOnChild))]
    [RequireComponent(typeof(UIGrid))]
    [RequireComponent(typeof(UIScrollView))]
    public class WorldSelectContainer : MonoBehaviour
    {
        const float speed = 0.2f;

        UICenterOnChild uiCenterOnChild;

        [SerializeField]
        Animator animator;

        /// <summary>
        /// 右矢印ボタン
        /// </summary>
        [SerializeField]
        UIButton rightArrow;

        /// <summary>
        /// 左矢印ボタン
        /// </summary>
        [SerializeField]
        UIButton leftArrow;

        [SerializeField]
        UIScrollView scrollView;

        [SerializeField]
        GameObject lockFrame;

        [SerializeField]
        GameObject openedFrame;

        /// <summary>
        /// 文章
        /// </summary>
        [SerializeField] UIButton labelButton;

        /// <summary>
        /// 文章
        /// </summary>
        [SerializeField] LockedSeriesDescriptionArea lockedDescriptionArea;

        /// <summary>
        /// 文章
        /// </summary>
        [SerializeField] UnlockedSeriesDescriptionArea unlockedDescriptionArea;

        [SerializeField] GameObject newFlg;

        UIGrid grid;

        bool initialized;

        CompositeDisposable disposables;

        /// <summary>
        /// Starts at 1, so the first centering on series 1 plays no sound, while any other id does.
        /// </summary>
        int mCurrentWorld = 1;

        public ReactiveProperty<int> SelectedWorld = new ReactiveProperty<int>();

        void Awake()
        {
            // Ties SelectedWorld to this component so it is disposed along with it.
            SelectedWorld
                .AddTo(this);
        }

        /// <summary>
        /// ボタンにあわせてワールドのタイトル表示と説明文を表示する
        /// </summary>
        public void UpdateSeriesDescription(Master.Series series)
        {
            // The locked and unlocked frames and panels are toggled as opposite pairs, so exactly
            // one description panel is visible and receives Show.
            IDescriptionArea descriptionArea = null;

            if (series.CanAccess)
            {
                openedFrame.gameObject.SetActive(true);
                lockFrame.gameObject.SetActive(false);
                unlockedDescriptionArea.gameObject.SetActive(true);
                lockedDescriptionArea.gameObject.SetActive(false);
                descriptionArea = unlockedDescriptionArea;
            }
            else
            {
                openedFrame.gameObject.SetActive(false);
                lockFrame.gameObject.SetActive(true);
                unlockedDescriptionArea.gameObject.SetActive(false);
                lockedDescriptionArea.gameObject.SetActive(true);
                descriptionArea = lockedDescriptionArea;
            }

            newFlg.SetActive(series.IsNew);
            descriptionArea.Show(series);
        }

        /// <summary>
        /// ワールドを生成し、グリッドにいれていく
        /// </summary>
        public void Init(IEnumerable<Master.Series> seriesList)
        {
            // The world items are built only on the first call. Later calls, even with a different
            // list, leave the grid as it is and only rebind the arrows below.
            if (!initialized)
            {
                uiCenterOnChild = GetComponent<UICenterOnChild>();
                uiCenterOnChild.onCenter = OnCenterCallback;
                scrollView.onDragStarted = OnDragNotification;

                grid = GetComponent<UIGrid>();

                for (int i = 0; i < seriesList.Count(); i++)
                {
                    var series = seriesList.ElementAtOrDefault(i);
                    var world = WorldItem.Create(series);

                    world.OnClickAsObservable
                        .Subscribe(w =>
                        {
                            // The closure keeps the series from its own loop pass. WorldItem
                            // already lets only the centered item emit, and CanAccess further
                            // blocks locked worlds from being selected.
                            if (w.CanAccess)
                            {
                                SelectedWorld.Value = series.series_id;
                            }
                        })
                        .AddTo(this);

                    grid.AddChild(world.transform);
                    world.transform.localScale = new Vector3(1f, 1f, 1f);
                }

                // Reposition lays out all the added children at once after the loop.
                grid.Reposition();
            }

            initialized = true;

            // Disposing the previous arrow subscriptions stops handlers from piling up on repeated
            // Init calls; otherwise one click would run several handlers.
            if (disposables != null)
            {
                disposables.Dispose();
            }

            // The new CompositeDisposable is also tied to this component, so the arrow handlers
            // end when it is destroyed.
            disposables = new CompositeDisposable().AddTo(this);

            rightArrow.OnClickAsObservable()
                .Subscribe(_ =>
                {
                    if (uiCenterOnChild != null)
                    {
                        if (uiCenterOnChild.centeredObject != null)
                        {
                            var world = uiCenterOnChild.centeredObject.GetComponent<WorldItem>();

                            var children = grid.GetChildList();

                            // Steps to the next grid child. On the last item, index + 1 is past
                            // the end, ElementAtOrDefault returns null and nothing moves. If the
                            // centered item is not in the list, FindIndex gives -1, so index 0
                            // centers the first child.
                            var index = children.FindIndex(t => t == world.transform);
                            var child = children.ElementAtOrDefault(index + 1);

                            if (child != null)
                            {
                                uiCenterOnChild.CenterOn(child.transform);
                            }
                        }
                    }
                })
                .AddTo(disposables);

            leftArrow.OnClickAsObservable()
                .Subscribe(_ =>
                {
                    if (uiCenterOnChild != null)
                    {
                        if (uiCenterOnChild.centeredObject != null)
                        {
                            var world = uiCenterOnChild.centeredObject.GetComponent<WorldItem>();

                            var children = grid.GetChildList();

                            // Steps to the previous child. On the first item, index - 1 is -1 and
                            // gives null, so nothing moves. If the item is not found, -2 also
                            // gives null.
                            var index = children.FindIndex(t => t == world.transform);
                            var child = children.ElementAtOrDefault(index - 1);

                            if (child != null)
                            {
                                uiCenterOnChild.CenterOn(child.transform);
                            }
                        }
                    }
                })
                .AddTo(disposables);
        }

        void OnDragNotification()
        {
            // A drag hides the world info; OnCenterCallback shows it again when the scroll settles
            // on an item.
            animator.SetBool("WorldInfo", false);
        }

        void OnCenterCallback(GameObject centeredObject)
        {
            var worldItem = centeredObject.GetComponent<WorldItem>();

            // The sound plays only when centering lands on a different series id, not when the
            // same world is centered again.
            if (mCurrentWorld != worldItem.Series.series_id)
            {
                SoundManager.Instance.PlaySE("20010");
            }

            mCurrentWorld = worldItem.Series.series_id;

            // The series is looked up again by id through Master.Series.Get before the description
            // panels are refreshed.
            UpdateSeriesDescription(Master.Series.Get(mCurrentWorld));
            animator.SetBool("WorldInfo", true);
        }

        public void SetScrollEnabled(bool enabled)
        {
            scrollView.enabled = enabled;
        }
    }
}

using System;
using System.Collections.Generic;
using DRADELOR.Model;
using DRADELOR.UI;
using UniRx;
using UnityEngine;

namespace DRADELOR.MyPage.UI {
    /// <summary>
    /// A popup listing friends, one row each (name and level), padded with blank rows up to
    /// DefaultSpaceCount. Where the friends come from is the subclass's GetFriendListAsync; it
    /// loads page 1 when stacked, and the next button the following page while the server has more.
    /// </summary>
    public abstract class FriendStaminaPopup : UIPopup {
        [SerializeField] UIGrid friendGrid;
        [SerializeField] GameObject noFriendText;
        [SerializeField] UIButton nextButton;
        [SerializeField] UIButton closeButton;

        protected FriendList friendList = new FriendList();
        protected int loadedPageNum;

        List<UILabel> rows;

        protected abstract int DefaultSpaceCount { get; }

        protected abstract IObservable<UniRx.Unit> GetFriendListAsync(int page);

        protected override void OnStacked() {
            base.OnStacked();
            if (rows == null) {
                rows = new List<UILabel>();
                friendList.AddTo(this);
                closeButton.OnClickAsObservable().Subscribe(_ => Pop()).AddTo(this);
                nextButton.OnClickAsObservable().Subscribe(_ => Load(loadedPageNum + 1)).AddTo(this);
            }
            friendList.Dispose();
            loadedPageNum = 0;
            Load(1);
        }

        void Load(int page) {
            Loading.Instance.Show(false);
            GetFriendListAsync(page).Finally(() => Loading.Instance.Hide()).Subscribe(_ => Render()).AddTo(this);
        }

        void Render() {
            var count = Math.Max(friendList.Count, DefaultSpaceCount);
            while (rows.Count < count) {
                var row = new GameObject("Friend");
                row.transform.SetParent(friendGrid.transform, false);
                rows.Add(row.AddComponent<UILabel>());
            }
            for (var i = 0; i < rows.Count; i++) {
                rows[i].gameObject.SetActive(i < count);
                rows[i].text = i < friendList.Count ? friendList[i].Name + "  Lv " + friendList[i].Lv : "";
            }
            friendGrid.Reposition();
            noFriendText.SetActive(friendList.Count == 0);
            nextButton.isEnabled = friendList.TotalPage > loadedPageNum;
        }
    }
}

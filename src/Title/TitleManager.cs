/*
 * Runs as a chain. OnDataLoaded waits for AssetManager.Initialize, then calls Download when
 * CheckFiles returns true and LoadData otherwise. Download reaches LoadData only after full
 * progress, and LoadData loads master data, then LoadUser, then changes to MyPage. Every step is
 * tied to this object with AddTo.
 */
using System;
using SydaBex.Line;
using UniRx;
using UnityEngine;

namespace DRADELOR.Title {
    /// <summary>
    /// The start: signs in, brings the downloaded files up to date with the asset index, loads the
    /// master data and the player's data, then opens MyPage. A failed step asks to retry or to
    /// start over from here.
    /// </summary>
    public class TitleManager : SceneManager {
        [SerializeField] UILabel statusLabel;
        [SerializeField] UILabel progressLabel;

        /// <summary>
        /// Starts at -1 so the first progress value, even 0%, is always shown.
        /// </summary>
        int shownPercent = -1;

        protected override bool NeedsUserData { get { return false; } }

        void Awake() {
            SoundManager.Instance.PlayBGM("1002");
        }

        public override void OnDataLoaded() {
            var api = APIManager.Instance;
            SetStatus("Signed in: " + api.LoginType + (api.LoginType == LoginType.LINE ? " " + api.Profile.mid : ""));
            AssetManager.Initialize().Subscribe(info => {
                SetStatus("Asset index: " + info.AssetIndex.m_asset.Length + " files, " + info.TotalSize + " bytes");
                if (AssetManager.CheckFiles()) Download();
                else LoadData();
            }).AddTo(this);
        }

        void Download() {
            SetStatus("Downloading");
            var progress = 0f;
            // A failed download ends without reaching 1 after its popup, so only a full one goes on.
            AssetManager.Download().Subscribe(p => {
                progress = p;
                ShowProgress(p);
            }, () => {
                if (progress >= 1f) LoadData();
            }).AddTo(this);
        }

        void ShowProgress(float progress) {
            // Floored, so 0.999 shows 99% and 100% appears only at a full 1.
            var percent = Mathf.FloorToInt(progress * 100);
            if (percent == shownPercent) return;
            shownPercent = percent;
            progressLabel.text = "Download " + percent + "%";
            Debug.Log("Title: download " + progress.ToString("0.00"));
        }

        void LoadData() {
            // Declared first so the Catch handler can pass master itself as the retry. By the time
            // an error arrives, master holds the whole Catch-wrapped chain, so a retry runs the
            // load and its error prompt again.
            IObservable<UniRx.Unit> master = null;
            master = Observable.Create<UniRx.Unit>(observer => {
                try {
                    // Runs synchronously on subscribe. A throw becomes OnError, so Catch sees it
                    // instead of the caller.
                    MasterData.Instance.Load();
                } catch (Exception e) {
                    observer.OnError(e);
                    return Disposable.Empty;
                }
                observer.OnNext(UniRx.Unit.Default);
                observer.OnCompleted();
                return Disposable.Empty;
            }).Catch((Exception e) => HTTPRequestUtil.WaitUserSelection(e, Localization.Get("lbl_system_loadingGameDataFailure"),
                Localization.Get("lbl_system_retry"), Localization.Get("lbl_system_goToTitle"), master, HTTPRequestUtil.ResetToStart));
            // LoadUser is subscribed only after the master data is in, and MyPage opens on its
            // first value.
            master.SelectMany(_ => {
                SetStatus("Master data version " + MasterData.Instance.Version);
                return LoadUser();
            }).Subscribe(_ => {
                SetStatus("Welcome, " + Model.LocalUser.Instance.Name + " (Lv " + Model.LocalUser.Instance.Lv.Value + ")");
                LevelManager.Instance.ChangeToMyPage();
            }).AddTo(this);
        }

        void SetStatus(string text) {
            statusLabel.text = text;
            Debug.Log("Title: " + text);
        }
    }
}

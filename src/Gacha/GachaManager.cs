/*
 * Awake shows the loading screen. Once data is loaded, Gacha_Top's reply updates the user status,
 * wires the presenter's draw event to Draw and fills the presenter, and only then is loading
 * hidden and the scene reported ready. Draw runs its checks in order (gacha state, wallet, pilot
 * count) and posts a draw only when all pass. The reply updates the local user before the effect
 * scene starts.
 */
using DRADELOR.Common.UI;
using DRADELOR.Model;
using DRADELOR.UI;
using UniRx;
using UnityEngine;

namespace DRADELOR.Gacha {
    /// <summary>
    /// The gacha top scene: Gacha_Top gives the tabs and their gachas, shown from the tab that
    /// LevelManager names. A draw is refused while the gacha can't be drawn, the wallet is short
    /// or the pilots are at their maximum; otherwise Gacha_Execute leads to the unit or normal
    /// effect scene.
    /// </summary>
    public class GachaManager : SceneManager {
        [SerializeField] GachaTopPresenter gachaTopPresenter;

        UnavalableGachaPopup unavailablePopup;
        PilotOverlimitPopup pilotOverlimitPopup;

        void Awake() {
            NowLoading.Instance.Show();
            NowLoading.Instance.Progress = 0f;
        }

        public override void OnDataLoaded() {
            API.Gacha_Top().Subscribe(r => {
                LocalUser.Instance.Update(r.Response.t_user_status);
                gachaTopPresenter.OnDraw.Subscribe(Draw).AddTo(this);
                // A reply without tabs becomes an empty array, so the presenter's queries never
                // get null.
                gachaTopPresenter.Init(r.Response.tab ?? new DTO.gacha_tab[0], LevelManager.Instance.GachaType);
                NowLoading.Instance.Progress = 1f;
                NowLoading.Instance.Hide();
                NotifyOnSceneInitialized();
            }).AddTo(this);
        }

        void Draw(Model.Gacha gacha) {
            var user = LocalUser.Instance;
            if (!gacha.CanDraw) {
                // The two fixed popups are made once and reused, while the currency popup is made
                // anew each time because it is set up with the gacha.
                if (unavailablePopup == null) unavailablePopup = UnavalableGachaPopup.Create();
                UIPopup.Push(unavailablePopup);
            } else if (!(gacha.ResourceType == ResourceType.Coin ? user.Coin : user.Diamond).CanConsume(gacha.Price)) {
                var popup = NotEnoughCurrencyPopup.Create();
                popup.Init(gacha);
                popup.OnYesClicked.Subscribe(_ => {
                    UIPopup.Pop();
                    gachaTopPresenter.OpenShop(gacha.ResourceType);
                }).AddTo(popup);
                UIPopup.Push(popup);
            } else if (user.UserPilotList.Count >= Constants.PilotMaxCount) {
                if (pilotOverlimitPopup == null) pilotOverlimitPopup = PilotOverlimitPopup.Create();
                UIPopup.Push(pilotOverlimitPopup);
            } else {
                // Always draws MaxDrawNum times.
                API.Gacha_Execute(gacha.GachaId, gacha.MaxDrawNum).Subscribe(r => {
                    user.Update(r.Response.t_user_status);
                    if (r.Response.t_user_ms_list != null) user.UserMSList.Update(r.Response.t_user_ms_list);
                    if (r.Response.t_user_pilot_list != null) user.UserPilotList.Update(r.Response.t_user_pilot_list);
                    if (gacha.GachaType == GachaType.Unit)
                        LevelManager.Instance.ChangeToUnitGachaEffect(r.Response, gacha.ToUIGachaType, LevelManager.Instance.IsSecondaryEvent);
                    else
                        LevelManager.Instance.ChangeToNormalGachaEffect(r.Response);
                }).AddTo(this);
            }
        }
    }
}

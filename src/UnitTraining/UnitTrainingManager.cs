using System;
using System.Linq;
using DRADELOR.Model;
using UniRx;
using UnityEngine;

namespace DRADELOR.UnitTraining {
    /// <summary>
    /// Unit training: the unit the scene was opened with (LevelManager.MSID, else the first owned)
    /// and the owned items. An item's button uses one of it on the unit; UseSetButton uses one of
    /// each usable item in one request. Level and amounts shown are the ones the reply gives. An owned
    /// unit with enough blueprints (CanUnlock) gets an unlock button: MS/Unlock, then the unit effect
    /// in unlock mode, which comes back here on that unit. The back button leads to MyPage.
    /// </summary>
    public class UnitTrainingManager : SceneManager {
        [SerializeField] UISprite unitIcon;
        [SerializeField] UILabel unitLabel;
        [SerializeField] UILabel messageLabel;
        [SerializeField] GameObject itemList;
        [SerializeField] UIButton backButton;

        Model.Unit unit;
        Action refresh = () => { };

        public override void OnDataLoaded() {
            backButton.OnClickAsObservable().Subscribe(_ => LevelManager.Instance.ChangeToMyPage()).AddTo(this);
            var user = LocalUser.Instance;
            unit = user.UserMSList.FirstOrDefault(u => u.ID == LevelManager.Instance.MSID) ?? user.UserMSList.FirstOrDefault();
            if (unit == null) {
                messageLabel.text = "No unit to train";
                return;
            }
            unitIcon.atlas = Assets.Load<UIAtlas>("Atlases/UnitIcon");
            unitIcon.spriteName = "ms_" + unit.ID;
            unit.Lv.CombineLatest(unit.MaxLv, (lv, max) => unit.Name + "  Lv " + lv + "/" + max)
                .Subscribe(text => unitLabel.text = text).AddTo(this);
            foreach (var item in user.UserItems) {
                var row = AddButton(itemList.transform, "Item" + item.ItemID, () => Use(item));
                refresh += () => row.text = item.Name + " x" + item.Amount + "  (use one)";
            }
            AddButton(transform, "UseSetButton", UseSet).text = "Use one of each item";
            foreach (var locked in user.UserMSList.Where(u => u.CanUnlock()))
                AddButton(transform, "Unlock" + locked.ID, () => Unlock(locked)).text = "Unlock " + locked.Name;
            refresh();
        }

        void Use(Item item) {
            item.UseAsync(unit).Subscribe(used => Done(used ? "Used " + item.Name : Refusal(item))).AddTo(this);
        }

        void UseSet() {
            var items = LocalUser.Instance.UserItems.Where(i => i.CanUse(unit)).ToArray();
            if (items.Length == 0) {
                Done(LocalUser.Instance.UserItems.Any() ? Refusal(LocalUser.Instance.UserItems.First()) : "No items");
                return;
            }
            LocalUser.Instance.UserItems.UseAsync(unit, items.Select(i => new ItemSet(i.ItemID, 1)).ToArray())
                .Subscribe(_ => Done("Used " + string.Join(", ", items.Select(i => i.Name)))).AddTo(this);
        }

        void Unlock(Model.Unit locked) {
            API.MS_Unlock(locked.ID).Subscribe(r => {
                locked.Update(r.Response.t_user_ms);
                locked.Update(r.Response.t_user_ms_skill);
                LocalUser.Instance.UserUnlockList.Update(r.Response.t_user_unlock);
                LevelManager.Instance.ChangeToUnitUnlockEffect(locked.ID);
            }).AddTo(this);
        }

        string Refusal(Item item) {
            return unit.Lv.Value >= unit.MaxLv.Value ? unit.Name + " is at max level" : "No " + item.Name + " left";
        }

        void Done(string message) {
            messageLabel.text = message;
            refresh();
        }

        UILabel AddButton(Transform parent, string name, Action onClick) {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            go.AddComponent<UIButton>().OnClickAsObservable().Subscribe(_ => {
                SoundManager.Instance.PlaySE("20001");
                onClick();
            }).AddTo(this);
            return go.AddComponent<UILabel>();
        }
    }
}

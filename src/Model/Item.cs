/*
 * Holds a user's item id and amount and reads its name and description from master data by id.
 * UseAsync spends one item on a unit through the API and then refreshes both this item and the
 * unit from the response.
 */
using System;
using System.Linq;
using DRADELOR.Tutorial;
using UniRx;
using DOTMaster = DRADELOR.Master;


namespace DRADELOR.Model
{
    /// <summary>
    /// アイテムのモデルクラス。
    /// </summary>
    public class Item
    {
        public Item(DTO.t_user_item t_user_item)
        {
            Update(t_user_item);
        }

        public int ItemID { get; private set; }

        public int Amount { get; private set; }

        public string Name { get { return master.name; } }
        public string Description { get { return master.description; } }

        /// <summary>
        /// The master entry is looked up again on every access.
        /// </summary>
        DOTMaster.Item master { get { return DOTMaster.Item.Get(ItemID); } }

        public void Update(DTO.t_user_item t_user_item)
        {
            ItemID = t_user_item.item_id;
            Amount = t_user_item.amount;
        }

        /// <summary>
        /// Requires stock and a target below its max level, so a unit at Lv 10 with MaxLv 10 is
        /// rejected.
        /// </summary>
        public bool CanUse(Unit target_ms) { return Amount > 0 && target_ms.Lv.Value < target_ms.MaxLv.Value; }
        public IObservable<bool> UseAsync(Unit target_ms)
        {
             

            // When CanUse fails, no request is sent and the stream emits false once before
            // completing.
            if (CanUse(target_ms)) { return Observable.Create<bool>(observer =>
            {
                // The request starts when the observable is subscribed, not when UseAsync is
                // called.
                return API.Item_Use(ItemID, 1, target_ms.ID)
                .Subscribe(r =>
                {
                    UI.GuidePush.ShowGuidePush(r.Response.cleared_guidepost);
                    // This item's entry is picked from the returned item list to refresh its
                    // amount.
                    Update(r.Response.t_user_item.Where(i=>i.item_id==ItemID).FirstOrDefault());
                    target_ms.Update(r.Response.target);
                    Growthy.Event.Item_Use(ItemID, 1, target_ms.ID);

                    // True is emitted only after the guide push, both model updates and the event
                    // log; errors and completion pass through from the API stream.
                    observer.OnNext(true);

                }, observer.OnError, observer.OnCompleted);
            }); }else{return Observable.Return(false);}
        }
    }
}

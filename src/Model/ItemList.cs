/*
 * Holds the user's items as Item models built from t_user_item rows, and sends item use requests
 * whose server response updates both this list and the target unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DRADELOR.DTO;
using DRADELOR.Inventory;
using DRADELOR.UI;
using UniRx;

namespace DRADELOR.Model
{
    public partial class ItemList : CustomList<Item>
    {
        public ItemList(IEnumerable<t_user_item> t_user_item_list)
        {
            list.AddRange(t_user_item_list.Select(t_user_item => new Item(t_user_item)));
        }

        public IObservable<UniRx.Unit> UseAsync(Unit target_ms, ItemSet[] itemSet)
        {
            int[] item_ids = itemSet.Select(item => item.itemId).ToArray();
            int[] amounts = itemSet.Select(item => item.amount).ToArray();
            // Nothing is sent until the returned observable is subscribed; on success the guide
            // push is shown, both models are refreshed from the response, one Growthy event is
            // logged per item, then a single Unit value is emitted.
            return Observable.Create<UniRx.Unit>(observer => API.Item_Use(item_ids, amounts, target_ms.ID).Subscribe(r =>
            {
                GuidePush.ShowGuidePush(r.Response.cleared_guidepost);

                Update(r.Response.t_user_item);
                target_ms.Update(r.Response.target);
                for (int i = 0; i < item_ids.Length; i++)
                {
                    Growthy.Event.Item_Use(item_ids[i], amounts[i], target_ms.ID);
                }

                observer.OnNext(UniRx.Unit.Default);
            }, observer.OnError, observer.OnCompleted));
        }
    }

}

/*
 * Turns game actions into analytics records and passes each to GrowthySDK.Track under a record
 * name such as MONEY, USERINFO or SOCIAL. The public methods pick a money reason for the action,
 * then call Money, which reads the current balance from LocalUser, and UpdatedAssets, which looks
 * up each asset a reply names in LocalUser's lists. Every record is a string-keyed dictionary
 * built here or by the Log builders, and Send is the single place where records leave.
 */
namespace DRADELOR.Growthy
{
    using System.Collections.Generic;
    using System.Linq;
    using DRADELOR.Growthy.Log;
    using DRADELOR.Model;
    using DRADELOR.Shop;

    /// <summary>
    /// Analytics events: each builds its records with the Growthy/Log builders and hands them to
    /// the analytics SDK. Called after the reply has been applied to LocalUser, so balances are
    /// the new ones.
    /// </summary>
    public static class Event
    {
        public static void Shop_Buy(ShopItem item, DTO.Shop_Buy reply)
        {
            var bought = item.ResourcePair.resource_type;
            // Units and pilots are logged as character purchases; every other resource type counts
            // as an item purchase.
            var reason = bought == ResourceType.Unit || bought == ResourceType.Pilot ? MoneyLog.L_MRSN.U_BUY_CHARACTER : MoneyLog.L_MRSN.U_BUY_ITEM;
            // The amount logged is the item's price in its payment currency, not the quantity
            // bought.
            Money(item.PaymentResourceType, reason, item.Price);
            UpdatedAssets(reply);
        }

        public static void Shop_Reset(ResourceType resourceType, int amount)
        {
            Money(resourceType, MoneyLog.L_MRSN.U_BUY_ITEM, amount);
        }

        /// <summary>Units and ships given up for EX points: the point balance, then each unit and ship as deleted.</summary>
        public static void MS_PointExchange(IEnumerable<UI.SelectPlan> msList, IEnumerable<UI.SelectPlan> shipList)
        {
            // A null list is treated as empty, and the result is copied into an array so the plans
            // are walked once for the sum and once for the records.
            var plans = (msList ?? Enumerable.Empty<UI.SelectPlan>()).Concat(shipList ?? Enumerable.Empty<UI.SelectPlan>()).ToArray();
            // The amount is the total of the points given up, for example plans of 3 at 10 and 1
            // at 50 give 3*10 + 1*50 = 80.
            Money(ResourceType.EXPoint, MoneyLog.L_MRSN.G_SELL_CHAR, plans.Sum(p => p.Count * p.UnitPrice));
            // Every plan becomes a delete record holding its id as a string and its count.
            var deleted = plans.Select(p => new Dictionary<string, object> { { "L_CID", p.ID.ToString() }, { "L_CNT", p.Count }, { "L_STAT", CharInfo.L_STAT.DELETE } });
            Send("USERINFO", UserInfo.Create(deleted.ToArray()));
        }

        public static void PresentBox_Receive(List<Present> received, DTO.PresentBox_Receive reply)
        {
            foreach (var present in received)
            {
                var pair = present.ResourcePair;
                // A friend present always adds a social record, whatever resource it carries.
                if (present.PresentType == PresentType.Friend)
                    Send("SOCIAL", SocialLog.Create(SocialLog.L_RSN.RECEIVE_PRESENT));
                // Only the four currency types get a money record, with a social reason for friend
                // presents and an event reason otherwise; presents of other types show up only
                // through UpdatedAssets.
                if (pair != null && IsMoney(pair.resource_type))
                    Money(pair.resource_type, present.PresentType == PresentType.Friend ? MoneyLog.L_MRSN.G_SOCIAL_REWARD : MoneyLog.L_MRSN.G_EVENT_REWARD, pair.amount);
            }
            UpdatedAssets(reply);
        }

        public static void Friend_Invite(string friendId)
        {
            Send("SOCIAL", SocialLog.Create(SocialLog.L_RSN.SEND_INVITE, friendId));
        }

        public static void Item_Use(int itemId, int amount, int msId)
        {
            // The unit is looked up after the item was used, so its record shows its new state; an
            // unknown id sends a null character list with the item record.
            var unit = LocalUser.Instance.UserMSList.FirstOrDefault(u => u.ID == msId);
            Send("USERINFO", UserInfo.Create(unit == null ? null : new[] { CharInfo.Create(unit) }, new[] { Item(itemId, amount) }));
        }

        static bool IsMoney(ResourceType type)
        {
            // These are the only types Money can tag and read a balance for.
            return type == ResourceType.Diamond || type == ResourceType.Coin || type == ResourceType.ArenaPoint || type == ResourceType.EXPoint;
        }

        /// <summary>A currency change: Diamond is FC, Coin SC, arena and EX points AP; the balance is read from LocalUser.</summary>
        static void Money(ResourceType type, string reason, int amount)
        {
            var user = LocalUser.Instance;
            // Anything that is neither Diamond nor Coin gets the AP tag.
            string tag = type == ResourceType.Diamond ? MoneyLog.L_TAG.FC : type == ResourceType.Coin ? MoneyLog.L_TAG.SC : MoneyLog.L_TAG.AP;
            // Any type other than Diamond, Coin or ArenaPoint falls through to the EX point total.
            int balance = type == ResourceType.Diamond ? user.Diamond.Total.Value
                : type == ResourceType.Coin ? user.Coin.Total.Value
                : type == ResourceType.ArenaPoint ? user.UserArena.ArenaPoint.Value
                : user.ExPoint.Total.Value;
            Send("MONEY", MoneyLog.Create(tag, reason, amount, balance));
        }

        /// <summary>The units, ships, pilots, items and parts a reply added or changed, as one user-info record (none when empty).</summary>
        static void UpdatedAssets(ILoggableUpdateInfo info)
        {
            var user = LocalUser.Instance;
            // Each changed row is matched by id in LocalUser's lists, and rows with no match are
            // dropped, so a record always shows the asset as LocalUser now holds it; pilots are
            // matched by user_pilot_id and logged as owned.
            var chars = (info.t_user_ms_list ?? new DTO.t_user_ms[0])
                .Select(ms => user.UserMSList.FirstOrDefault(u => u.ID == ms.ms_id)).Where(u => u != null).Select(u => CharInfo.Create(u))
                .Concat((info.t_user_ship_list ?? new DTO.t_user_ship[0])
                    .Select(s => user.UserShipList.FirstOrDefault(ship => ship.ID == s.ship_id)).Where(s => s != null).Select(s => CharInfo.Create(s)))
                .Concat((info.t_user_pilot_list ?? new DTO.t_user_pilot[0])
                    .Select(p => user.UserPilotList.FirstOrDefault(pilot => pilot.UserPilotID == p.user_pilot_id)).Where(p => p != null).Select(p => CharInfo.Create(p, CharInfo.L_STAT.OWN)))
                .ToArray();
            // Items and parts share the item record shape, so a parts id is logged under the item
            // id key.
            var items = (info.t_user_item_list ?? new DTO.t_user_item[0]).Select(i => Item(i.item_id, i.amount))
                .Concat((info.t_user_parts_list ?? new DTO.t_user_parts[0]).Select(p => Item(p.parts_id, p.amount))).ToArray();
            // Nothing is sent when the reply changed no asset.
            if (chars.Length > 0 || items.Length > 0) Send("USERINFO", UserInfo.Create(chars, items));
        }

        static Dictionary<string, object> Item(int itemId, int amount)
        {
            // The id is logged as a string and the count as a number.
            return new Dictionary<string, object> { { "L_IID", itemId.ToString() }, { "L_ICNT", amount } };
        }

        static void Send(string name, Dictionary<string, object> record)
        {
            GrowthySDK.Track(name, record);
        }
    }
}

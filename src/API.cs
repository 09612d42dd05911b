/*
 * Every public method here only names a path, the checkSV flag and alternating field names and
 * values, then hands them to Call. Call returns a cold observable, so nothing is posted until
 * someone subscribes, and each subscription builds a new form, posts it and maps the reply.
 * ToField turns each value into form text. A failure anywhere in that chain is caught and given to
 * HTTPRequestUtil.ShowError together with the stream itself. Only Load and Mypage_Index pass
 * checkSV as true.
 */
using System;
using System.Globalization;
using DRADELOR.DTO;
using LitJson;
using UniRx;
using UnityEngine;

namespace DRADELOR {
    /// <summary>
    /// The game server's API. Each call posts its arguments as form fields to
    /// Environment.URL_ROOT + "Controller/Action" and maps the JSON reply to its DTO; every reply
    /// passes ResStatusHandler.CheckResStatus. Failures are shown to the player as popups
    /// (HTTPRequestUtil.ShowError): a network error offers retry or title, status 1 shows the server's
    /// message and ends the call without a value, the other statuses lead back to the title.
    /// </summary>
    public static class API {
        /// <summary>
        /// Passed to every post made by Call.
        /// </summary>
        static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);

        public static IObservable<RequestObject<Load>> Load() {
            // The true is the checkSV flag given to CheckResStatus; every other call passes false.
            return Call<Load>("User/Load", true);
        }

        public static IObservable<RequestObject<Mypage_Index>> Mypage_Index() {
            return Call<Mypage_Index>("Mypage/Index", true);
        }

        public static IObservable<RequestObject<PresentBox_Index>> Presentbox_Index(int page, int perPage) {
            // Fields go as name/value pairs, so page 2 with perPage 20 posts page=2 and
            // per_page=20.
            return Call<PresentBox_Index>("Presentbox/Index", false, "page", page, "per_page", perPage);
        }

        public static IObservable<RequestObject<PresentBox_Receive>> Presentbox_Receive(int[] presentIds) {
            // An int array is not primitive, so ToField sends it as a JSON list, for example
            // [3,7].
            return Call<PresentBox_Receive>("Presentbox/Receive", false, "present_ids", presentIds);
        }

        public static IObservable<RequestObject<Friend_GetQuestProgress>> Friend_GetQuestProgress(int areaNo) {
            return Call<Friend_GetQuestProgress>("Friend/GetQuestProgress", false, "area_no", areaNo);
        }

        public static IObservable<RequestObject<Friend_GetQuestProgressDetail>> Friend_GetQuestProgressDetail(int questId, int areaNo) {
            return Call<Friend_GetQuestProgressDetail>("Friend/GetQuestProgressDetail", false, "quest_id", questId, "area_no", areaNo);
        }

        public static IObservable<RequestObject<Friend_GetInviteeFriendList>> Friend_GetInviteeFriendList(int page) {
            return Call<Friend_GetInviteeFriendList>("Friend/GetInviteeFriendList", false, "page", page);
        }

        public static IObservable<RequestObject<Friend_GetChannelFriendList>> Friend_GetChannelFriendList(int page) {
            return Call<Friend_GetChannelFriendList>("Friend/GetChannelFriendList", false, "page", page);
        }

        public static IObservable<RequestObject<Friend_Invite>> Friend_Invite(string friendId) {
            return Call<Friend_Invite>("Friend/Invite", false, "friend_id", friendId);
        }

        public static IObservable<RequestObject<Item_Use>> Item_Use(int itemId, int amount, int msId) {
            // Wraps the single item in one-element arrays, so the server always gets item_ids and
            // amounts as JSON lists.
            return Item_Use(new[] { itemId }, new[] { amount }, msId);
        }

        public static IObservable<RequestObject<Item_Use>> Item_Use(int[] itemIds, int[] amounts, int msId) {
            return Call<Item_Use>("Item/Use", false, "item_ids", itemIds, "amounts", amounts, "ms_id", msId);
        }

        public static IObservable<RequestObject<MS_Unlock>> MS_Unlock(int msId) {
            return Call<MS_Unlock>("MS/Unlock", false, "ms_id", msId);
        }

        public static IObservable<RequestObject<Shop_Top>> Shop_Top(ShopType shopType) {
            // Enums reach the form as their number through ToField.
            return Call<Shop_Top>("Shop/Top", false, "shop_type", shopType);
        }

        public static IObservable<RequestObject<Shop_Buy>> Shop_Buy(int? shopId, int itemIndex, ResourceType resourceType, int price) {
            // A null shopId boxes to null and is sent as an empty string; a set one boxes to an
            // int and is sent as its digits.
            return Call<Shop_Buy>("Shop/Buy", false, "shop_id", shopId, "item_index", itemIndex, "resource_type", resourceType, "price", price);
        }

        public static IObservable<RequestObject<Shop_Reset>> Shop_Reset(int shopId, ResourceType resourceType, int amount) {
            return Call<Shop_Reset>("Shop/Reset", false, "shop_id", shopId, "resource_type", resourceType, "amount", amount);
        }

        /// <summary>The selections are sent as JSON lists.</summary>
        public static IObservable<RequestObject<Shop_Exchange>> Shop_Exchange<TMs, TShip>(TMs msList, TShip shipList) {
            // Whatever types are given, ToField sends them as JSON unless they are strings, enums
            // or primitives.
            return Call<Shop_Exchange>("Shop/Exchange", false, "ms_list", msList, "ship_list", shipList);
        }

        public static IObservable<RequestObject<Gacha_Top>> Gacha_Top() {
            return Call<Gacha_Top>("Gacha/Top", false);
        }

        public static IObservable<RequestObject<Gacha_Execute>> Gacha_Execute(int gachaId, int drawNum) {
            return Call<Gacha_Execute>("Gacha/Execute", false, "gacha_id", gachaId, "draw_num", drawNum);
        }

        public static IObservable<RequestObject<Arena_Index>> Arena_Index() {
            return Call<Arena_Index>("Arena/Index", false);
        }

        public static IObservable<RequestObject<Arena_BattleStart>> Arena_BattleStart(int enemyUserId) {
            return Call<Arena_BattleStart>("Arena/BattleStart", false, "enemy_user_id", enemyUserId);
        }

        public static IObservable<RequestObject<Arena_BattleEnd>> Arena_BattleEnd(string token, WaveResult result) {
            // The result goes through ToField like every value: as its number if WaveResult is an
            // enum, otherwise as JSON.
            return Call<Arena_BattleEnd>("Arena/BattleEnd", false, "token", token, "result", result);
        }

        public static IObservable<RequestObject<DTO.Quest_Start.Quest_Start>> Quest_Start(int questId, int helperUserId) {
            return Call<DTO.Quest_Start.Quest_Start>("Quest/Start", false, "quest_id", questId, "helper_user_id", helperUserId);
        }

        public static IObservable<RequestObject<Quest_Clear>> Quest_Clear(int questId, WaveResult result, int clearSec) {
            return Call<Quest_Clear>("Quest/Clear", false, "quest_id", questId, "result", result, "clear_sec", clearSec);
        }

        public static IObservable<RequestObject<Quest_DailyMissionTop>> Quest_DailyMissionTop() {
            return Call<Quest_DailyMissionTop>("Quest/DailyMissionTop", false);
        }

        public static IObservable<RequestObject<Billing_Top1st>> Billing_Top1st() {
            return Call<Billing_Top1st>("Billing/Top1st", false);
        }

        public static IObservable<RequestObject<Billing_Top2nd>> Billing_Top2nd() {
            return Call<Billing_Top2nd>("Billing/Top2nd", false);
        }

        public static IObservable<RequestObject<Billing_ReserveCharging>> Billing_ReserveCharging(string productId) {
            return Call<Billing_ReserveCharging>("Billing/ReserveCharging", false, "product_id", productId);
        }

        public static IObservable<RequestObject<Billing_ExchangeToCoin>> Billing_ExchangeToCoin(int billingCoinId) {
            // The server field here is named id.
            return Call<Billing_ExchangeToCoin>("Billing/ExchangeToCoin", false, "id", billingCoinId);
        }

        /// <summary>
        /// Posts the name/value pairs in fields and maps the reply. Each subscription sends the
        /// request again, which is what the retry popup relies on.
        /// </summary>
        static IObservable<RequestObject<T>> Call<T>(string path, bool checkSV, params object[] fields) where T : IResponse {
            // Declared before it is assigned because the Catch handler below refers to it; the
            // handler only runs after assignment, so it always sees the finished stream, Catch
            // included.
            IObservable<RequestObject<T>> stream = null;
            // The form is built inside Create, on each subscription, so a retry posts fresh field
            // text.
            stream = Observable.Create<RequestObject<T>>(observer => {
                var form = new WWWForm();
                // Names sit at even indices and each value at the index after its name; with an
                // odd count the last name has no value and is skipped, because i + 1 must stay
                // below the length. Example: ("page", 2, "per_page", 20) gives two fields.
                for (int i = 0; i + 1 < fields.Length; i += 2) form.AddField((string)fields[i], ToField(fields[i + 1]));
                // The reply text is mapped to T, checked by CheckResStatus with the same text and
                // checkSV, and each response it lets through is wrapped in a RequestObject for the
                // subscriber.
                return HTTPRequestUtil.Post(Environment.URL_ROOT + path, form, Timeout)
                    .SelectMany(text => ResStatusHandler.CheckResStatus(JsonMapper.ToObject<T>(text), text, checkSV)
                        .Select(response => new RequestObject<T>(response)))
                    .Subscribe(observer);
            }).Catch((Exception e) => HTTPRequestUtil.ShowError(e, stream));
            return stream;
        }

        /// <summary>Numbers and strings as text, enums as their number, null as empty, lists as JSON.</summary>
        static string ToField(object value) {
            // Null, including an unset int? which boxes to null, becomes an empty field.
            if (value == null) return "";
            // Enums are tested before primitives because an enum is not primitive and would
            // otherwise go to JSON; Convert.ToInt32 gives its underlying number.
            if (value is Enum) return Convert.ToInt32(value).ToString(CultureInfo.InvariantCulture);
            // The invariant culture keeps numbers in one form on every device, so 1.5f is always
            // sent as 1.5 and never with a comma.
            if (value is string || value.GetType().IsPrimitive) return Convert.ToString(value, CultureInfo.InvariantCulture);
            // Everything else, such as arrays, lists and DTOs, is written by LitJson as JSON text.
            return JsonMapper.ToJson(value);
        }
    }
}

using System.IO;
using System.Text.RegularExpressions;
using Server;
using Xunit;

namespace Game.Tests
{
    /// <summary>The shop scene (J05-J09) and the coin and diamond shops (J37), entered from MyPage as the player does.</summary>
    public class ShopTests
    {
        /// <summary>
        /// Button of the first item on the first page. It is bought and then tried again once sold
        /// out.
        /// </summary>
        const string FirstItem = "ShopItemPage(Clone)#1/ShopItem(Clone)#1/btn";

        /// <summary>The stand-in's Shop_Top reply with each (from, to) text replaced.</summary>
        static string ShopTop(params (string from, string to)[] changes)
        {
            var json = File.ReadAllText(Path.Combine(GameServerStandIn.DataFolder, "Shop_Top.json"));
            // Replacements run in order, each on the result of the one before. A from text that is
            // not present leaves the reply unchanged, with no error.
            foreach (var (from, to) in changes) json = json.Replace(from, to);
            return json;
        }

        /// <summary>From the title to MyPage, then into a shop by its MyPage button; returns what that printed.</summary>
        static string Open(string button, params (string call, string json)[] replies)
        {
            Play.Scene("Title", replies);
            return Play.Run("wait 3", "click " + button, "wait 1", "show");
        }

        /// <summary>
        /// Escaping makes the brackets in names like ShopItem(Clone)# match literally instead of
        /// forming a regex group. Matches do not overlap.
        /// </summary>
        static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;

        [Fact]
        public void J05_CoinShopShowsItsLineupSixAPageWithLabels()
        {
            var shown = Open("ShopButton");
            Assert.Contains("LevelManager: to Shop", shown);
            // The output is split at the second page's header: six items come before it and two
            // after, so eight items fill pages of six.
            Assert.Equal(6, Count(shown.Substring(0, shown.IndexOf("ShopItemPage(Clone)#2")), "ShopItem(Clone)#"));
            Assert.Equal(2, Count(shown.Substring(shown.IndexOf("ShopItemPage(Clone)#2")), "ShopItem(Clone)#"));
            Assert.Contains("NextRefreshTimeLabel  label=\"Next refresh 12:00\"", shown);
            Assert.Contains("basicCommentLabel  label=\"Welcome, pilot! Coin prices are 20% off today.\"", shown);
            Assert.Contains("titleLabel  label=\"Coin Shop\"", shown);
            Assert.Contains("messageLabel  label=\"lbl_buylbl_common_coinlbl_shop_waribiki", shown);
            // The lineup is priced in four currencies, each with its own sprite.
            foreach (var sprite in new[] { "IconCoin", "IconRuby", "ArenaPoint", "ImgIconExPoint" })
                Assert.Contains("currencySprite  sprite=" + sprite, shown);
            // One item in the default lineup is already sold out.
            Assert.Equal(1, Count(shown, "soldoutLabel"));
        }

        [Fact]
        public void J06_BuyingMarksTheItemSoldOutAndUpdatesCoins_SoldOutAndPilotLimitAlert()
        {
            Open("ShopButton");
            var bought = Play.Run("click " + FirstItem, "wait 0.2", "click purchaseBtn", "wait 0.5", "show");
            Assert.Contains("Growthy MONEY", bought);
            // Buying the first item raises coins to 51000 and makes it the second sold-out item.
            Assert.Contains("coinLabel  label=\"51000\"", bought);
            Assert.Contains("AmountLabel  label=\"x5\"", bought);
            Assert.Equal(2, Count(bought, "soldoutLabel"));
            Assert.Contains("basicCommentLabel  label=\"Thank you! Anything else?\"", bought);

            var again = Play.Run("click PositiveBtn", "click " + FirstItem, "wait 0.2", "show");
            Assert.Contains("messageLabel  label=\"lbl_shop_soldout\"", again);
            // Only the text from UI Root on is checked, so the purchase popup must be absent from
            // the UI itself.
            Assert.DoesNotContain("ShopPurchasePopup(Clone)", again.Substring(again.IndexOf("UI Root")));

            // 2 pilots owned: 199 more would pass the limit of 200.
            Open("ShopButton", ("Shop_Top", ShopTop(("\"resource_type\": 8, \"resource_id\": 2000003, \"amount\": 1,", "\"resource_type\": 8, \"resource_id\": 2000003, \"amount\": 199,"))));
            var pilots = Play.Run("click ShopItemPage(Clone)#1/ShopItem(Clone)#4/btn", "wait 0.2", "show");
            Assert.Contains("messageLabel  label=\"You can have at most 200 pilots\"", pilots);
        }

        [Fact]
        public void J07_RefreshNeedsTheResetCost_ThenBringsNewItems()
        {
            // A reset cost of 100000 is more than the player has. With resource type 5 it opens
            // the short-diamond popup over the reload popup.
            Open("ShopButton", ("Shop_Top", ShopTop(("\"amount_reset\": 50", "\"amount_reset\": 100000"))));
            var tooFew = Play.Run("click RefreshBtn", "wait 0.2", "click ShopReloadPopup(Clone)/positiveBtn", "wait 0.2", "show");
            Assert.Contains("ShortDiamondPopup(Clone)", tooFew);
            Assert.Contains("ShopReloadPopup(Clone)", tooFew);

            // With resource type 6 and the same cost, the arena shop shows the not-enough-points
            // message instead.
            Open("ArenaShopButton", ("Shop_Top", ShopTop(("\"resource_type_reset\": 5", "\"resource_type_reset\": 6"), ("\"amount_reset\": 50", "\"amount_reset\": 100000"))));
            var fewPoints = Play.Run("click RefreshBtn", "wait 0.2", "click ShopReloadPopup(Clone)/positiveBtn", "wait 0.2", "show");
            Assert.Contains("messageLabel  label=\"lbl_junk_notapoint\"", fewPoints);

            // The default reset cost of 50 is affordable. The refresh brings Lancer in place of
            // Medic and leaves 250 diamonds.
            Open("ShopButton");
            var refreshed = Play.Run("click RefreshBtn", "wait 0.2", "click ShopReloadPopup(Clone)/positiveBtn", "wait 2", "show");
            Assert.Contains("itemName  label=\"Lancer\"", refreshed);
            Assert.DoesNotContain("itemName  label=\"Medic\"", refreshed);
            Assert.Contains("diamondLabel  label=\"250\"", refreshed);
            Assert.Contains("loadFinishComment  label=\"Fresh stock is in!\"", refreshed);
        }

        [Fact]
        public void J08_ExShopExchangesChosenPlansForExPoints()
        {
            var shown = Open("ExShopButton");
            Assert.Contains("Price  label=\"120\"", shown);
            // None chosen yet: the not-selected status, and no "cannot change" label over the icons.
            var opened = Play.Run("click PointExchangeBtn", "wait 0.2", "show");
            Assert.Contains("notSelectPlanStatus", opened);
            // notSelectPlanStatus contains selectPlanStatus, so it is removed first or this check
            // would always fail.
            Assert.DoesNotContain("selectPlanStatus", opened.Replace("notSelectPlanStatus", ""));
            Assert.DoesNotContain("cantChange", opened);
            // Chooses the first and third plans, which switches the status to selected.
            var chosen = Play.Run("click grid/unitPrefab(Clone)#1/plusButton", "click grid/unitPrefab(Clone)#3/plusButton", "wait 0.2", "show");
            Assert.Contains("selectPlanStatus", chosen.Replace("notSelectPlanStatus", ""));
            Assert.DoesNotContain("notSelectPlanStatus", chosen);
            chosen = Play.Run("click ExPointChangePopup(Clone)/active", "wait 0.2", "show");
            // The two chosen plans total 12 points, shown on the confirm popup.
            Assert.Contains("totalPoint  label=\"12\"", chosen);
            Assert.Contains("ExPointChangeConfirmPopup(Clone)", chosen);
            var exchanged = Play.Run("click ExPointChangeConfirmPopup(Clone)/active", "wait 1", "show");
            // The exchange request lists each chosen unit with a count of 1.
            Assert.Contains("\"L_CID\":\"1000004\",\"L_CNT\":1", exchanged);
            Assert.Contains("\"L_CID\":\"3000002\",\"L_CNT\":1", exchanged);
            // The price label reads 174 after the exchange, up from 120 at opening.
            Assert.Contains("Price  label=\"174\"", exchanged);
            // Both exchange popups are closed once the exchange completes.
            Assert.DoesNotContain("ExPointChange", exchanged.Substring(exchanged.IndexOf("UI Root")));
        }

        [Fact]
        public void J08_ARefusedExchangeTakesTheLoadingMarkAway()
        {
            // Shop_Exchange answers with res_status 1 and an error message, which the game shows
            // in an alert.
            Open("ExShopButton", ("Shop_Exchange", "{\"res_status\":1,\"sv\":1,\"err_msg\":\"Exchange closed\"}"));
            var refused = Play.Run("click PointExchangeBtn", "wait 0.2", "click grid/unitPrefab(Clone)#1/plusButton", "wait 0.2", "click ExPointChangePopup(Clone)/active",
                "wait 0.2", "click ExPointChangeConfirmPopup(Clone)/active", "wait 1", "show");
            Assert.Contains("messageLabel  label=\"Exchange closed\"", refused);
            // Dismissing the alert also removes the loading mark.
            Assert.DoesNotContain("Loading...", Play.Run("click positiveButton", "wait 0.2", "show"));
        }

        [Fact]
        public void J09_BackLeavesTheShopForTheSceneBefore()
        {
            Open("ShopButton");
            var back = Play.Run("click backButton", "wait 1", "show");
            Assert.Contains("LevelManager: to MyPage", back);
            // The added newline lets MyPage match even as the first line.
            Assert.Contains("\nMyPage", "\n" + back);
        }

        [Fact]
        public void J37_CoinPackPaidInDiamonds_DiamondPurchaseAnsweredUnpaidGrantsNothing()
        {
            Open("ShopButton");
            // From the purchase popup the billing popup opens. Product 1 is paid in diamonds,
            // taking coins to 62000 and diamonds to 290.
            var coins = Play.Run("click " + FirstItem, "wait 0.2", "click coinShopBtn", "wait 0.5", "click BillingShopPopup(Clone)/grid/Product#1", "wait 0.5", "show");
            Assert.Contains("coinLabel  label=\"62000\"", coins);
            Assert.Contains("diamondLabel  label=\"290\"", coins);
            // Product 2 costs more than the diamonds left, so the short-diamond message appears.
            var shortOf = Play.Run("click AlertPopup(Clone)/positiveButton", "click coinShopBtn", "wait 0.5", "click BillingShopPopup(Clone)/grid/Product#2", "wait 0.2", "show");
            Assert.Contains("messageLabel  label=\"lbl_billing_shortdiamond\"", shortOf);

            // Buying from the short-diamond popup opens a second billing popup. Its product 2 goes
            // to the store, which answers unpaid.
            var unpaid = Play.Run("click ShortDiamondPopup(Clone)/purchaseButton", "wait 0.5", "click BillingShopPopup(Clone)#2/grid/Product#2", "wait 0.5", "show");
            Assert.Contains("Store: purchase com.dradelor.pack.starter (order ORDER-0001) -> UNPAID", unpaid);
            // The disabled product and the one past its limit are not offered.
            Assert.DoesNotContain("600 Diamonds", unpaid);
            Assert.DoesNotContain("New Year Pack", unpaid);
            Assert.Contains("messageLabel  label=\"lbl_billing_cancel\"", unpaid);
            // An unpaid answer shows the cancel message and leaves diamonds at 290.
            Assert.Contains("diamondLabel  label=\"290\"", unpaid);
        }
    }
}

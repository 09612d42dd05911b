/*
 * Drives the running game through its scenes with `Play` commands and checks the printed UI tree
 * and the analytics lines. `GameServerStandIn` answers each server call from a JSON reply file,
 * and `Reply` and `ItemUse` edit those files to set up a case. The tests cover refusing to train a
 * unit already at max level, unlocking a unit, arena title rewards and battles, and the analytics
 * records for shop buys, present-box pilots and a logging test object. Every test begins at MyPage
 * and leaves the player reloaded for the next test through `Dispose`.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Server;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test and disposes it afterwards, so `Dispose` runs once
    /// after every test, including a failed one.
    /// </summary>
    public class ExtrasTests : IDisposable
    {
        /// <summary>Each test changes the player (unit level, items, arena points): load it afresh for the next.</summary>
        public void Dispose() => MyPage();

        /// <summary>From the title (which loads the player afresh) to MyPage, the server answering as given.</summary>
        static void MyPage(params (string, string)[] replies)
        {
            // Starting from Title is what reloads the player, so every reply passed here is in
            // place before the first server call; the 3 s wait lets the game reach MyPage.
            Play.Scene("Title", replies);
            Play.Run("wait 3");
        }

        /// <summary>The stand-in's reply file with its first "key": value replaced.</summary>
        static string Reply(string call, string key, string value)
        {
            // Reads the unedited reply file each time, so edits made by earlier calls never build
            // on each other.
            var text = File.ReadAllText(Path.Combine(GameServerStandIn.DataFolder, call + ".json"));
            // The pattern takes the value through the next comma or closing brace, and only the
            // first match is replaced. For example, `"amount": 10` becomes `"amount": 9`. This
            // suits plain numbers but not strings that contain commas.
            return new Regex("\"" + key + "\"\\s*:\\s*[^,}]+").Replace(text, "\"" + key + "\": " + value, 1);
        }

        /// <summary>An Item_Use reply: unit 1000001 at this level of 40, EXP Chip S at this amount.</summary>
        static string ItemUse(int lv, int chips) => Reply("Item_Use", "amount", chips.ToString()).Replace("\"lv\": 11", "\"lv\": " + lv);

        /// <summary>The analytics records of this kind that the sink printed.</summary>
        static JsonObject[] Records(string log, string name) =>
            log.Split('\n').Where(l => l.StartsWith("Growthy " + name + " ")).Select(l => JsonNode.Parse(l.Substring(9 + name.Length)).AsObject()).ToArray();

        /// <summary>
        /// The unit starts at Lv 10/40 with ten chips. The first use is answered with level 40 and
        /// nine chips, which puts the unit at its cap.
        /// </summary>
        [Fact]
        public void J33_AnItemUsedOnAUnitAtMaxLevelIsRefusedWithoutAServerCall()
        {
            // `string.Replace` in `ItemUse` swaps every `"lv": 11` in the reply, not only the
            // first one.
            MyPage(("Item_Use", ItemUse(40, 9)));
            var opened = Play.Run("click UnitTrainingButton", "wait 1", "show");
            Assert.Contains("unitLabel  label=\"Lancer  Lv 10/40\"", opened);
            Assert.Contains("Item5000001  label=\"EXP Chip S x10  (use one)\"", opened);

            // The USERINFO record lists the chip used with a count of 1.
            var used = Play.Run("click Item5000001", "wait 1", "show");
            Assert.Contains("unitLabel  label=\"Lancer  Lv 40/40\"", used);
            Assert.Contains("EXP Chip S x9", used);
            var item = Records(used, "USERINFO").Single()["L_ITEM"][0];
            Assert.Equal(("5000001", 1), (item["L_IID"].GetValue<string>(), item["L_ICNT"].GetValue<int>()));

            // A server call now would bring level 41 and 3 chips.
            GameServerStandIn.Override("Item_Use", ItemUse(41, 3));
            // Both the single-item button and the set-use button must be refused by the client
            // alone. If either one reached the server, the level would read 41 and the chips x3.
            foreach (var button in new[] { "Item5000002", "UseSetButton" })
            {
                var refused = Play.Run("click " + button, "wait 1", "show");
                Assert.Contains("messageLabel  label=\"Lancer is at max level\"", refused);
                Assert.Contains("Lv 40/40", refused);
                Assert.Contains("EXP Chip S x9", refused);
                // No analytics line is printed at all, which shows that nothing was sent or
                // recorded.
                Assert.DoesNotContain("Growthy", refused);
            }
        }

        /// <summary>
        /// Unlock1000005 plays the unit effect for about 8 s. `nextBtn` then returns to training
        /// with Leviathan at Lv 1 and its unlock button gone.
        /// </summary>
        [Fact]
        public void J33_AUnitWithEnoughBlueprintsIsUnlockedShownByTheUnitEffectThenTrained()
        {
            MyPage();
            var shown = Play.Run("click UnitTrainingButton", "wait 1", "click Unlock1000005", "wait 8", "show");
            Assert.Contains("unitName  label=\"Leviathan\"", shown);
            shown = Play.Run("click nextBtn", "wait 2", "show");
            Assert.Contains("unitLabel  label=\"Leviathan  Lv 1/70\"", shown);
            Assert.DoesNotContain("Unlock1000005", shown);
            Assert.Contains("LevelManager: to MyPage", Play.Run("click backButton", "wait 1"));
        }

        /// <summary>
        /// The first row has 50 pt, which is half of the 100 pt Veteran needs, so 50 pt remain,
        /// progress is 0.5 and nothing is earned. The second row has 400 pt, which is past Ace at
        /// 300, so nothing remains, progress is full and Veteran and Ace are both marked earned.
        /// </summary>
        [Theory]
        [InlineData(50, "Rookie", 50, 0, 0.5f)]
        [InlineData(400, "Ace", 0, 2, 1f)]
        public void J34_TitleRewardsShowTheTitleReachedAndTheWayToTheNext(int titlePt, string title, int need, int earned, float progress)
        {
            // Only `title_pt` in the User_Load reply is changed, so the arena opens with this many
            // title points.
            MyPage(("User_Load", Reply("User_Load", "title_pt", titlePt.ToString())));
            var shown = Play.Run("click ArenaButton", "wait 1", "show");
            Assert.Contains("lblTitleName  label=\"" + title + "\"", shown);
            Assert.Contains("lblNeedTitlePoint  label=\"" + need + " pt\"", shown);
            // The 0 pt title is left out; plates go by points needed.
            Assert.Matches("label=\"Veteran  100 pt\"[\\s\\S]*lbl_common_coin x1000[\\s\\S]*label=\"Ace  300 pt\"[\\s\\S]*lbl_common_diamond x50", shown);
            Assert.DoesNotContain("Rookie  0 pt", shown);
            Assert.Equal(earned, Regex.Matches(shown, "earnedMark").Count);
            // The slider value is compared to three decimal places.
            Assert.Equal(progress, UnityEngine.Object.FindObjectOfType<UISlider>().value, 3);
            // `btnYes` closes the reward popup within 0.2 s.
            Assert.DoesNotContain("TitleRewardPopup", Play.Run("click btnYes", "wait 0.2", "show"));
        }

        [Fact]
        public void J38_AnArenaBattleAgainstARivalSendsItsResultAndBackShowsTheNewTitle()
        {
            MyPage();
            // The rival list opens after the title popup is closed with `btnYes`.
            var arena = Play.Run("click ArenaButton", "wait 1", "click btnYes", "wait 0.2", "show");
            Assert.Contains("Rival#1  label=\"Rhea  Rank 95  Power 1478\"", arena);
            Assert.Contains("Rival#2  label=\"Orin  Rank 140  Power 777\"", arena);
            Play.Run("click Rival#1", "wait 3");
            // The arena battle runs in the same process, so its manager can be inspected directly.
            var battle = DRADELOR.Battle.BattleManager.Instance;
            Assert.Equal(DRADELOR.StageType.Arena, battle.StageType);
            // The enemy ship carries a `PCBattleShipStatus`, which is the status type used for a
            // player's ship.
            Assert.IsType<DRADELOR.Battle.PCBattleShipStatus>(battle.InBattleEnemyShip.BattleShip.Value.Status);
            // Her Lancer is flown by her pilot, with its skill.
            var pilot = battle.InBattleEnemyUnits.Select(u => u.Status.Status.Pilot.Value).Single(p => p.PilotID != 0);
            // Exactly one enemy unit has a pilot with a non-zero `PilotID`; `Single` fails if none
            // or more than one does.
            Assert.Equal((2000002, 6, 2), (pilot.PilotID, pilot.Lv.Value, pilot.SkillList.Single().SkillRank.Value));
            // About 90 s of play is enough for the battle to finish. The result shows +200 title
            // points, and the arena back screen then shows Ace.
            Assert.Contains("ResultLabel  label=\"Win  arena pt +30  title pt +200  rank 120 -> 95\"", Play.Run("wait 90", "show"));
            Assert.Contains("lblTitleName  label=\"Ace\"", Play.Run("click BackButton", "wait 1", "show"));
            Assert.Contains("LevelManager: to MyPage", Play.Run("click btnYes", "click backButton", "wait 1"));
        }

        /// <summary>
        /// Buying the first item on the first shop page prints one MONEY record and one USERINFO
        /// record.
        /// </summary>
        [Fact]
        public void J35_AShopBuyRecordsTheCoinsSpentTheNewBalanceAndTheItemsGot()
        {
            MyPage();
            var log = Play.Run("click ShopButton", "wait 1", "click ShopItemPage(Clone)#1/ShopItem(Clone)#1/btn", "wait 1", "click purchaseBtn", "wait 2");
            var money = Records(log, "MONEY").Single();
            // Four string fields of the MONEY record are joined with spaces and compared in a
            // single assert.
            Assert.Equal("MONEY SC 12 U_BUY_ITEM", string.Join(" ", new[] { "L_LOGTYPE", "L_TAG", "L_ULV", "L_MRSN" }.Select(k => money[k].GetValue<string>())));
            // The order is paid before, free before, paid after, free after. The free balance ends
            // at 51000, which `L_PGOLD` on the next record agrees with.
            Assert.Equal(new[] { 0, 1000, 0, 51000 }, new[] { "L_PMONEY_C", "L_FMONEY_C", "L_PMONEY_A", "L_FMONEY_A" }.Select(k => money[k].GetValue<int>()));
            // `L_CDT` must parse exactly in this pattern; `TryParseExact` returns false on any
            // other layout.
            Assert.True(DateTime.TryParseExact(money["L_CDT"].GetValue<string>(), "yyyy-MM-dd HH:mm:ss", null, System.Globalization.DateTimeStyles.None, out _));
            var info = Records(log, "USERINFO").Single();
            Assert.Equal(51000, info["L_PGOLD"].GetValue<int>());
            // A buy with no character change sends `L_CHAR` as an empty string, not as an array.
            Assert.Equal("", info["L_CHAR"].GetValue<string>());
            Assert.Equal("5000001", info["L_ITEM"][0]["L_IID"].GetValue<string>());
        }

        [Fact]
        public void J35_APilotReceivedFromThePresentBoxIsRecorded()
        {
            MyPage();
            // The sixth cell of the present box holds the pilot.
            var log = Play.Run("click PresentBoxButton", "wait 1", "click PresentBoxCell(Clone)#6/btn", "wait 1");
            var pilot = Records(log, "USERINFO").Single()["L_CHAR"].AsArray().Single(c => c["L_CAT"].GetValue<string>() == "PILOT");
            // The received pilot is recorded with user pilot id 3, pilot id 2000003 and status
            // OWN.
            Assert.Equal(("3", "2000003", "OWN"), (pilot["L_CUID"].GetValue<string>(), pilot["L_CID"].GetValue<string>(), pilot["L_STAT"].GetValue<string>()));
        }

        [Fact]
        public void J36_TestObjectLogsItsSpritesAtlasAndNameEachFrame()
        {
            MyPage();
            Play.Run("click UnitTrainingButton", "wait 1");
            // The `add` command puts a TestObject component onto the unitIcon object of the
            // training screen.
            Assert.Contains("added TestObject to unitIcon", Play.Run("add unitIcon TestObject"));
            // Blank lines are dropped, so every line left is one log line.
            var lines = Play.Run("wait 0.1").Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            Assert.True(lines.Length >= 6);
            // Even-indexed lines must be the name, UnitIcon, and odd-indexed lines the sprite, so
            // each frame logs both in that order. Six or more lines in 0.1 s means at least three
            // frames.
            Assert.All(lines.Select((line, i) => (line, i)), l => Assert.Equal(l.i % 2 == 0 ? "UnitIcon" : "ms_1000001", l.line));
        }
    }
}

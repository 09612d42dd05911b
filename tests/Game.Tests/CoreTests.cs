using System.IO;
using DRADELOR;
using DRADELOR.MyPage;
using Server;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CoreTests
    {
        /// <summary>
        /// A Replace on the result changes nothing if its exact text, spacing included, is missing;
        /// the test then runs on the stock reply.
        /// </summary>
        static string Data(string file) => File.ReadAllText(System.IO.Path.Combine(GameServerStandIn.DataFolder, file));

        [Fact]
        public void J01_TitleDownloadsToMyPage_ABadHashAsksForTheTitleAndAnEscapingPathIsRefused()
        {
            // A local file that no longer matches the index is downloaded again before master data and the user load.
            var notice = AssetManager.GetAssetPath("text/notice.txt");
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(notice));
            // A stale local copy that no longer matches the index, so the download must replace
            // it.
            File.WriteAllText(notice, "stale");
            var shown = Play.Scene("Title") + Play.Run("wait 3", "show");
            Assert.Contains("Title: Signed in: GUEST", shown);
            Assert.Contains("Title: Downloading", shown);
            Assert.Contains("Title: download 1.00", shown);
            Assert.Contains("Title: Master data version 1", shown);
            Assert.Contains("\nMyPage\n", shown);
            Assert.Contains("presentBoxCountLabel  label=\"Presents 10\"", shown);
            Assert.NotEqual("stale", File.ReadAllText(notice));
            // Play itself refuses a command it doesn't know.
            Assert.Contains("unknown command", Play.Run("fly"));

            // The CDN's file differs from the index's MD5: it is deleted and the player is asked to go to the title.
            File.Delete(notice);
            // The override gives the CDN file a body whose MD5 differs from the one in the index.
            shown = Play.Scene("Title", ("Assets/text/notice.txt", "not what the index says")) + Play.Run("wait 3", "show");
            Assert.Contains("WaitUserInput: hash mismatch", shown);
            Assert.Contains("messageLabel  label=\"lbl_system_loadingGameDataFailure\"", shown);
            Assert.Contains("positiveButton  label=\"lbl_system_goToTitle\"", shown);
            Assert.False(File.Exists(notice));
            // Cleared before the go-to-title click so the new start downloads the right file and
            // reaches MyPage.
            GameServerStandIn.ClearOverrides();
            shown = Play.Run("click positiveButton", "wait 3");
            Assert.Contains("LevelManager: to Title", shown);
            Assert.Contains("LevelManager: to MyPage", shown);

            // An index path leading out of the Assets folder is refused before anything is written.
            var index = File.ReadAllText(System.IO.Path.Combine(GameServerStandIn.CdnFolder, "meta", "info.txt")).Replace("\"text/notice.txt\"", "\"../escape.txt\"");
            // The index itself is served with notice.txt's path turned into one that climbs out of
            // the Assets folder.
            shown = Play.Scene("Title", ("meta/info.txt", index)) + Play.Run("wait 3", "show");
            Assert.Contains("Invalid asset path: ../escape.txt", shown);
            Assert.Contains("negativeButton  label=\"lbl_system_goToTitle\"", shown);
            Assert.DoesNotContain("to MyPage", shown);
            // The test looks for the escaped file in persistentDataPath, which must stay without
            // it.
            Assert.False(File.Exists(System.IO.Path.Combine(Application.persistentDataPath, "escape.txt")));
            GameServerStandIn.ClearOverrides();
            Assert.Contains("LevelManager: to MyPage", Play.Run("click negativeButton", "wait 3"));
        }

        /// <summary>
        /// Each row gives the Mypage_Index reply, the popup's message and its positive button. An
        /// empty err_msg falls back to lbl_system_unknownResStatus1, and an unlisted status such as
        /// 77 falls back to lbl_system_Refused. sv 2 brings the master update, and a body that is
        /// not JSON brings a retry. In the maintenance row, the C# text holds a backslash and an n
        /// between the description and the times.
        /// </summary>
        [Theory]
        [InlineData("{\"res_status\":1,\"sv\":1,\"err_msg\":\"No more today\"}", "No more today", "OK")]
        [InlineData("{\"res_status\":1,\"sv\":1,\"err_msg\":\"\"}", "lbl_system_unknownResStatus1", "OK")]
        [InlineData("{\"res_status\":0,\"sv\":2,\"present_cnt\":3}", "lbl_system_MasterDataUpdate", "lbl_system_goToTitle")]
        [InlineData("{\"res_status\":200,\"sv\":1}", "lbl_system_ForceUpdate", "lbl_system_goToTitle")]
        [InlineData("{\"res_status\":201,\"sv\":1,\"maintenance_info\":{\"description\":\"Upkeep\",\"start_at\":\"10:00\",\"end_at\":\"12:00\"}}", "Upkeep\\n10:00 - 12:00", "lbl_system_goToTitle")]
        [InlineData("{\"res_status\":204,\"sv\":1}", "lbl_system_SessionExpired", "lbl_system_goToTitle")]
        [InlineData("{\"res_status\":300,\"sv\":1}", "lbl_system_AccountIsNotAvailable", "lbl_system_goToTitle")]
        [InlineData("{\"res_status\":77,\"sv\":1}", "lbl_system_Refused", "lbl_system_goToTitle")]
        [InlineData("not json", "lbl_system_networkErrorAskRetry", "lbl_system_retry")]
        public void J02_EachReplyStatusReachesThePlayerAsAPopupAndItsChoiceWorks(string reply, string message, string button)
        {
            var shown = Play.Scene("MyPage", ("Mypage_Index", reply)) + Play.Run("wait 1", "show");
            Assert.Contains($"messageLabel  label=\"{message}\"", shown);
            Assert.Contains($"positiveButton  label=\"{button}\"", shown);
            // The failed MyPage call leaves the present count at 0.
            Assert.Contains("label=\"Presents 0\"", shown);

            // Cleared before the click so that the retry or the new start gets the stock reply
            // with 10 presents.
            GameServerStandIn.ClearOverrides();
            shown = Play.Run("click positiveButton", "wait 3", "show");
            Assert.DoesNotContain("Popup(Clone)", shown);
            Assert.DoesNotContain("NowLoading", shown);
            // Only the go-to-title button leaves for Title.
            Assert.Equal(button == "lbl_system_goToTitle", shown.Contains("LevelManager: to Title"));
            // OK ends the call without a value; retry and the new start reach the reply.
            Assert.Contains(button == "OK" ? "label=\"Presents 0\"" : "label=\"Presents 10\"", shown);
        }

        [Fact]
        public void J02_ANewerMasterGoesOnWhereTheCallDoesNotCheckIt()
        {
            // Mypage_Index's sv 2 brings the master update popup, but the present box call goes on
            // and lists its cells.
            Play.Scene("MyPage", ("Presentbox_Index", Data("Presentbox_Index.json").Replace("\"sv\": 1", "\"sv\": 2")));
            var shown = Play.Run("click PresentBoxButton", "wait 1", "show");
            Assert.Contains("PresentBoxCell(Clone)#8", shown);
            Assert.DoesNotContain("Popup(Clone)", shown);
        }

        /// <summary>
        /// Reads the unlock message under the stage icon at that area and slot of the mission map.
        /// If the path is missing, Find gives null and the GetComponent call then throws.
        /// </summary>
        static string Icon(int area, int slot) =>
            GameObject.Find($"MissionMapManager/map/Area{area}/{slot}/RoundStageScopePosition/StageObjectIcon(Clone)/StageIconBig(Clone)/unlockMessage").GetComponent<UILabel>().text;

        [Fact]
        public void J03_UnlockRulesGateMyPageTheShopGuideAndTheStageHints()
        {
            // Story quests not open; the shop and leader rental open with their guides not seen; event quests have no guide.
            var load = Data("User_Load.json").Replace("{\"unlock_id\": 5, \"guide_flag\": 1", "{\"unlock_id\": 7, \"guide_flag\": 1")
                .Replace("{\"unlock_id\": 12, \"guide_flag\": 1", "{\"unlock_id\": 12, \"guide_flag\": 0")
                .Replace("{\"unlock_id\": 4, \"guide_flag\": 1", "{\"unlock_id\": 4, \"guide_flag\": 0")
                .Replace("{\"unlock_id\": 6, \"guide_flag\": 1", "{\"unlock_id\": 6, \"guide_flag\": 0");
            var login = StandInSettings.Login;
            // The login kind is switched for this part and put back in finally, so later tests
            // sign in as a guest again.
            StandInSettings.Login = "LINE";
            try
            {
                Play.Scene("Title", ("User_Load", load));
                Play.Run("wait 3");
                // Under this login, leader rental has a guide that is due but is not unlocked, and
                // its stage icon shows the unlock hint.
                Assert.True(UnlockType.BATTLE_LEADER_RENTAL.IsGuideExist());
                Assert.True(UnlockType.BATTLE_LEADER_RENTAL.IsNeedToGuide());
                Assert.False(UnlockType.BATTLE_LEADER_RENTAL.IsUnlocked().Value);
                Play.Run("click MissionMapButton", "wait 1");
                Assert.Equal("lbl_unlock_leader_rental unlocks with a stage clear", Icon(2, 3));
            }
            finally { StandInSettings.Login = login; }

            // Signed in as a guest with the same User_Load, leader rental now has no guide and
            // counts as unlocked.
            Play.Scene("Title", ("User_Load", load));
            Play.Run("wait 3");
            Assert.False(UnlockType.BATTLE_LEADER_RENTAL.IsGuideExist());
            Assert.False(UnlockType.BATTLE_LEADER_RENTAL.IsNeedToGuide());
            Assert.True(UnlockType.BATTLE_LEADER_RENTAL.IsUnlocked().Value);
            // Story quests are not available at all, while the shop is available but still locked.
            Assert.False(UnlockType.STORY_QUEST.IsAvailable().Value);
            Assert.True(UnlockType.SHOP_TOP.IsAvailable().Value);
            Assert.False(UnlockType.SHOP_TOP.IsUnlocked().Value);
            Assert.True(UnlockType.EVENT_QUEST.IsUnlocked().Value);
            Assert.False(UnlockType.EVENT_QUEST.IsNeedToGuide());
            Assert.True(UnlockType.SHOP_TOP.IsNeedToSave());
            Assert.True(UnlockType.GUIDE.IsNeedToSave());
            Assert.False(UnlockType.STORY_QUEST.IsNeedToSave());
            Assert.Equal("lbl_dailymission_storymission unlocks with a stage clear", UnlockType.STORY_QUEST.UnlockMessage());
            // A type with no wording set gives the fixed fallback text.
            Assert.Equal("文言が設定されていません。", UnlockType.MS_UNLOCK.UnlockMessage());

            // MyPage: a locked feature tells why and stays; an open one with its guide due greets with it.
            var shown = Play.Run("click StoryButton", "wait 0.5", "show");
            // The locked story button keeps MyPage and shows why; closing the popup removes it.
            Assert.DoesNotContain("to StoryMission", shown);
            Assert.Contains("messageLabel  label=\"lbl_dailymission_storymission unlocks with a stage clear\"", shown);
            Assert.DoesNotContain("AlertPopup", Play.Run("click closeButton", "show"));
            // The shop opens, and its due guide greets the player as an AlertPopup in the Shop
            // scene.
            shown = Play.Run("click ShopButton", "wait 2", "show");
            Assert.Contains("LevelManager: to Shop", shown);
            Assert.Contains("AlertPopup(Clone)\n      messageLabel  label=\"lbl_common_shop unlocks with a stage clear\"", shown);

            // Stage icons: an uncleared stage that opens a feature says so; leader rental's hint is not for guests.
            Play.Scene("MissionMap");
            // An uncleared stage that opens a feature shows its hint; slot 3's leader rental hint
            // is empty for a guest, and slot 1 is empty too.
            Assert.Equal("lbl_unit_kaizo unlocks with a stage clear", Icon(2, 2));
            Assert.Equal("", Icon(2, 3));
            Assert.Equal("", Icon(2, 1));
        }

        [Fact]
        public void J04_MyPageShowsThePresentCountAndReachesThePresentBoxAndEachScene()
        {
            var shown = Play.Scene("Title") + Play.Run("wait 3", "show");
            Assert.Contains("presentBoxCountLabel  label=\"Presents 10\"", shown);
            Assert.Contains("PresentBoxCell(Clone)#1", Play.Run("click PresentBoxButton", "wait 1", "show"));
            // Opening the present box from MyPage puts MyPage in its Present section.
            Assert.Equal(Section.Present, MyPageManager.Instance.Section.Value);

            Play.Scene("MyPage");
            Assert.Contains("EventListPopup(Clone)", Play.Run("click EventButton", "wait 0.5", "show"));
            foreach (var (button, scene) in new[] { ("ShopButton", "Shop"), ("ArenaShopButton", "Shop"), ("ExShopButton", "Shop"), ("GachaButton", "Gacha"),
                ("FriendButton", "FriendTop"), ("MissionMapButton", "MissionMap"), ("StoryButton", "StoryMission"), ("ArenaButton", "Arena") })
            {
                // MyPage is reopened for every button so each click starts from it; both the log
                // and the active scene must name the target.
                Play.Scene("MyPage");
                Assert.Contains("LevelManager: to " + scene, Play.Run("click " + button, "wait 1"));
                Assert.Equal(scene, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            }
        }
    }
}

using DRADELOR;
using DRADELOR.MissionMap;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class QuestTests
    {
        /// <summary>Starts at the title (which loads the player's data afresh) and runs the commands from MyPage.</summary>
        static string FromMyPage(params string[] commands)
        {
            Play.Scene("Title");
            Play.Run("wait 3");
            return Play.Run(commands);
        }

        static bool Shown(string path) => GameObject.Find("MissionMapManager/map/" + path) != null;

        [Fact]
        public void J21_StagesFollowTheLastClearedQuestAndStartTheirBattle()
        {
            var shown = FromMyPage("click MissionMapButton", "wait 0.5", "show");
            // Stages 1 and 2 are cleared, so 3 is the latest: a one-time stage not entered yet, released.
            Assert.Equal(10003, MissionMapManager.ReleaseQuestId);
            Assert.Contains("\nTouchGuard", shown);
            Assert.True(Shown("Area1/1/OneTimeStageScopePosition/StageObjectIcon(Clone)/StageIconMini(Clone)/clearedImage"));
            Assert.True(Shown("Area1/2/RoundStageScopePosition/StageObjectIcon(Clone)/StageIconBig(Clone)/rewardFeedback/star2"));
            Assert.False(Shown("Area1/2/RoundStageScopePosition/StageObjectIcon(Clone)/StageIconBig(Clone)/rewardFeedback/star3"));
            Assert.True(Shown("Area1/3/OneTimeStageScopePosition/StageObjectIcon(Clone)/StageIconMini(Clone)/NewIcon"));
            Assert.Contains("'Area2/1' is disabled", Play.Run("click Area2/1"));

            shown = Play.Run("wait 4", "show");
            Assert.DoesNotContain("\nTouchGuard", shown);
            Assert.Contains("zoom 1.20", Play.Run("pinch out"));
            Assert.Contains("LevelManager: to Battle", Play.Run("click Area1/3", "wait 0.2"));
            Assert.Equal(10003, LevelManager.Instance.QuestID);
        }

        [Fact]
        public void J22_DailyObjectsShowTheOpenCountAndAClosedMission()
        {
            var shown = FromMyPage("click MissionMapButton", "wait 0.5", "show");
            Assert.Contains("lblOpenCount  label=\"1/2\"", shown);
            Assert.Contains("nameLabel  label=\"Supply Run\"\n      remainingLabel  label=\"", shown);
            Assert.Contains("nameLabel  label=\"Patrol\"\n      remainingLabel  label=\"lbl_dailymission_closed\"\n      button  button=off", shown);
            Assert.DoesNotContain("dailyObjects2", shown);
        }

        [Fact]
        public void J23_HardSwapIsRefusedBeforeTheNormalStageIsCleared()
        {
            var shown = FromMyPage("click StoryButton", "wait 0.5", "click worlds/BaseWorldBtn(Clone)#1/btn", "click hardButton", "wait 0.2", "show");
            Assert.Contains("label=\"25%\"", shown);
            Assert.Contains("texture=1_1_hard", shown);
            Assert.Contains("texture=1_2\n", shown);
            Assert.Contains("label=\"lbl_storymission_hard_locked\"", shown);

            Assert.Contains("LevelManager: to Battle", Play.Run("click positiveButton", "click StageScene(Clone)#2", "wait 0.2"));
            Assert.Equal(20102, LevelManager.Instance.QuestID);
        }

        [Fact]
        public void J24_ExpiredEventAlertsAndAnOpenOneOpensItsScene()
        {
            var shown = FromMyPage("click EventButton", "wait 0.5", "click EventListItem1/button", "show");
            Assert.Contains("label=\"Old Raid\"", shown);
            Assert.Contains("label=\"lbl_event_expired\"", shown);

            shown = Play.Run("click positiveButton", "click EventListItem0/button", "wait 0.5", "show");
            Assert.Contains("\nEventQuest", "\n" + shown);
            Assert.Equal(1, LevelManager.Instance.EventID);
        }

        [Fact]
        public void J25_EventQuestListShowsLocksAndStarsAndStartsABattle()
        {
            var shown = FromMyPage("click EventButton", "wait 0.5", "click EventListItem0/button", "wait 0.5",
                "click cells0/button", "show");
            Assert.Contains("btn#1  button=on\n      scoreContainer\n        star1\n    btn#2", shown);
            Assert.Contains("btn#3  button=on\n      lockImage", shown);
            Assert.DoesNotContain("LevelManager", Play.Run("click btn#3"));

            shown = Play.Run("click closeButton", "click howToPlayButton", "click nextButon", "show");
            Assert.Contains("description  label=\"Clear raid stages to earn rewards.\"\n      pageLabel  label=\"1/2\"", shown);
            shown = Play.Run("click nextButon", "show");
            Assert.Contains("pageLabel  label=\"2/2\"", shown);
            Assert.Contains("nextButtonLabel  label=\"lbl_common_close\"", shown);

            Assert.Contains("LevelManager: to Battle", Play.Run("click nextButon", "click cells0/button", "click btn#2", "wait 0.2"));
            Assert.Equal(30002, LevelManager.Instance.QuestID);
        }
    }
}

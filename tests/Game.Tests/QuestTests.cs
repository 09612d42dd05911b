/*
 * Checks the mission map, story worlds, daily missions and event screens by scripted input from
 * MyPage. It asserts on show output and on live scene objects. FromMyPage reloads the title each
 * time, so progress set up in another test does not carry over. Some tests swap master or
 * user-load data before the title loads to change the player's progress. Battle starts are
 * confirmed through LevelManager.Instance after the click.
 */
using System;
using System.IO;
using DRADELOR;
using DRADELOR.MissionMap;
using Server;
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

        /// <summary>
        /// GameObject.Find returns only active objects, so this is false when any object on the
        /// path is missing or inactive.
        /// </summary>
        static bool Shown(string path) => GameObject.Find("MissionMapManager/map/" + path) != null;

        [Fact]
        public void J21_StagesFollowTheLastClearedQuestAndStartTheirBattle()
        {
            var shown = FromMyPage("click MissionMapButton", "wait 0.5", "show");
            // Stages 1 and 2 are cleared, so 3 is the latest: a one-time stage not entered yet, released.
            Assert.Equal(10003, MissionMapManager.ReleaseQuestId);
            // After half a second the map's touch guard is still up. It is gone after four more
            // seconds.
            Assert.Contains("\nTouchGuard", shown);
            Assert.True(Shown("Area1/1/OneTimeStageScopePosition/StageObjectIcon(Clone)/StageIconMini(Clone)/clearedImage"));
            // Stage 2 is a round stage with two of three stars earned, so star2 is shown and star3
            // is not.
            Assert.True(Shown("Area1/2/RoundStageScopePosition/StageObjectIcon(Clone)/StageIconBig(Clone)/rewardFeedback/star2"));
            Assert.False(Shown("Area1/2/RoundStageScopePosition/StageObjectIcon(Clone)/StageIconBig(Clone)/rewardFeedback/star3"));
            Assert.True(Shown("Area1/3/OneTimeStageScopePosition/StageObjectIcon(Clone)/StageIconMini(Clone)/NewIcon"));
            // Area 2 is locked, so the click is refused with a disabled message rather than
            // starting anything.
            Assert.Contains("'Area2/1' is disabled", Play.Run("click Area2/1"));

            shown = Play.Run("wait 4", "show");
            Assert.DoesNotContain("\nTouchGuard", shown);
            // The zoom and a drag of the map move the background objects by parallax: after the zoom, back by half the drag.
            shown = Play.Run("pinch out", "wait 0.1");
            Assert.Contains("zoom 1.20", shown);
            Assert.Contains("Background2 moved (0, 204.8), its objects by parallax", shown);
            var planets = UnityEngine.Object.FindObjectsOfType<ParallaxObject>();
            // Positions are recorded after the zoom, so the later difference measures only the
            // drag.
            var before = Array.ConvertAll(planets, p => p.transform.position.y);
            shown = Play.Run("drag map 0 -300", "wait 0.1");
            // Without this check, Assert.All would pass on an empty array without testing
            // anything.
            Assert.NotEmpty(planets);
            // Each parallax object moves half the drag: a drag of -300 gives -150, compared to two
            // decimal places.
            Assert.All(planets, p => Assert.Equal(-150f, p.transform.position.y - before[Array.IndexOf(planets, p)], 2));
            Assert.Contains("Background1 moved (0, -300), its objects by parallax", shown);
            Assert.Contains("LevelManager: to Battle", Play.Run("click Area1/3", "wait 0.2"));
            // The battle is for the latest released stage, 10003.
            Assert.Equal(10003, LevelManager.Instance.QuestID);
        }

        [Fact]
        public void J21_AnAreaWithFewerStagesThanSlotsBeforeTheLatestStageLeavesTheMapWhole()
        {
            // Fortress moved to area 2: area 1 has two stages for its three slots, and the latest stage is in area 2.
            Play.Scene("Title", Play.Master("\"Fortress\",\"quest_mode\":0,\"area_no\":1", "\"Fortress\",\"quest_mode\":0,\"area_no\":2"));
            var shown = Play.Run("wait 3", "click MissionMapButton", "wait 5", "show");
            // Area 1's third slot has no stage, so it gets no icon.
            Assert.False(Shown("Area1/3/OneTimeStageScopePosition/StageObjectIcon(Clone)"));
            Assert.True(Shown("Area2/1/OneTimeStageScopePosition/StageObjectIcon(Clone)/StageIconMini(Clone)/NewIcon"));
            Assert.Contains("lblOpenCount  label=\"1/2\"", shown);
            // The map still zooms, so it was built whole despite the empty slot.
            Assert.Contains("zoom 1.20", Play.Run("pinch out"));
            Assert.Contains("LevelManager: to MyPage", Play.Run("click backButton", "wait 0.5"));
        }

        [Fact]
        public void J22_DailyObjectsShowTheOpenCountAndAClosedMission()
        {
            var shown = FromMyPage("click MissionMapButton", "wait 0.5", "show");
            // 1/2 counts the open daily missions. Patrol is closed, so its button is off and its
            // remaining label shows the closed text.
            Assert.Contains("lblOpenCount  label=\"1/2\"", shown);
            Assert.Contains("nameLabel  label=\"Supply Run\"\n      remainingLabel  label=\"", shown);
            Assert.Contains("nameLabel  label=\"Patrol\"\n      remainingLabel  label=\"lbl_dailymission_closed\"\n      button  button=off", shown);
            // Only one set of daily objects is built.
            Assert.DoesNotContain("dailyObjects2", shown);
        }

        [Fact]
        public void J23_HardSwapIsRefusedBeforeTheNormalStageIsCleared()
        {
            // World 1 in hard mode: stage 1 shows its hard texture, and stage 2 keeps its normal
            // one with the locked message.
            var shown = FromMyPage("click StoryButton", "wait 0.5", "click worlds/BaseWorldBtn(Clone)#1/btn", "click hardButton", "wait 0.2", "show");
            Assert.Contains("label=\"25%\"", shown);
            Assert.Contains("texture=1_1_hard", shown);
            Assert.Contains("texture=1_2\n", shown);
            Assert.Contains("label=\"lbl_storymission_hard_locked\"", shown);

            // After the alert is dismissed, clicking stage 2 starts its battle with quest id
            // 20102.
            Assert.Contains("LevelManager: to Battle", Play.Run("click positiveButton", "click StageScene(Clone)#2", "wait 0.2"));
            Assert.Equal(20102, LevelManager.Instance.QuestID);
        }

        [Fact]
        public void J23_ADragAndTheArrowsCentreEachWorldWhoseCardsThenOpen()
        {
            // Fortress cleared opens the second world.
            var load = File.ReadAllText(System.IO.Path.Combine(GameServerStandIn.DataFolder, "User_Load.json"))
                .Replace("\"t_user_quest\": [", "\"t_user_quest\": [{\"quest_id\": 10003, \"quest_mode\": 0, \"clear_flag\": 1, \"score\": 1},");
            Play.Scene("Title", ("User_Load", load));
            // Dragging 250 to the left centres the second world, whose cards then open.
            var shown = Play.Run("wait 3", "click StoryButton", "wait 0.5", "drag worlds -250 0", "wait 0.2", "click worlds/BaseWorldBtn(Clone)#2/btn", "wait 0.2", "show");
            Assert.Contains("scene  texture=2_1\n", shown);

            // The left arrow centres the first world again.
            shown = Play.Run("click leftArrow", "wait 0.2", "click worlds/BaseWorldBtn(Clone)#1/btn", "wait 0.2", "show");
            Assert.Contains("scene  texture=1_2\n", shown);
        }

        [Fact]
        public void J24_ExpiredEventAlertsAndAnOpenOneOpensItsScene()
        {
            // The second list item is an expired event, so its click raises an alert naming it
            // instead of opening it.
            var shown = FromMyPage("click EventButton", "wait 0.5", "click EventListItem1/button", "show");
            Assert.Contains("label=\"Old Raid\"", shown);
            Assert.Contains("label=\"lbl_event_expired\"", shown);

            shown = Play.Run("click positiveButton", "click EventListItem0/button", "wait 0.5", "show");
            // The added newline lets the first line of the output count as a line start.
            Assert.Contains("\nEventQuest", "\n" + shown);
            Assert.Equal(1, LevelManager.Instance.EventID);
        }

        [Fact]
        public void J25_EventQuestListShowsLocksAndStarsAndStartsABattle()
        {
            var shown = FromMyPage("click EventButton", "wait 0.5", "click EventListItem0/button", "wait 0.5",
                "click cells0/button", "show");
            // Quest 1 shows one star. Quest 3's button is on but carries a lock image, and
            // clicking it starts no battle.
            Assert.Contains("btn#1  button=on\n      scoreContainer\n        star1\n    btn#2", shown);
            Assert.Contains("btn#3  button=on\n      lockImage", shown);
            Assert.DoesNotContain("LevelManager", Play.Run("click btn#3"));

            // The guide opens on page 1, and so does it again after a close; one next press reaches page 2, the last.
            shown = Play.Run("click closeButton", "click howToPlayButton", "show");
            Assert.Contains("description  label=\"Clear raid stages to earn rewards.\"\n      pageLabel  label=\"1/2\"", shown);
            Assert.Contains("nextButtonLabel  label=\"lbl_event_how_to_next\"", shown);
            shown = Play.Run("click nextButon", "show");
            Assert.Contains("pageLabel  label=\"2/2\"", shown);
            Assert.Contains("nextButtonLabel  label=\"lbl_common_close\"", shown);
            // On the last page the next button closes the guide, and opening it again starts at
            // page 1.
            Assert.Contains("pageLabel  label=\"1/2\"", Play.Run("click nextButon", "click howToPlayButton", "show"));

            Assert.Contains("LevelManager: to Battle", Play.Run("click closeButton", "click cells0/button", "click btn#2", "wait 0.2"));
            // After the guide closes, the second quest starts with quest id 30002.
            Assert.Equal(30002, LevelManager.Instance.QuestID);
        }
    }
}

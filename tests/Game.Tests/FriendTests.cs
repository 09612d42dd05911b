/*
 * Tests the friend screens by playing scenes and reading the printed UI tree. They cover section
 * switching in FriendTop, the login prompt shown to a guest, paging and inviting in the invitation
 * popup, the invitation limit, and the popup listing friends at a mission stage. Several tests set
 * `StandInSettings.Login` and restore it in a `finally` block so later tests see the saved value.
 * Invitee-list replies are built by `InviteeList` and replaced mid-test with
 * `GameServerStandIn.Override`, which changes what the game's next request receives.
 */
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using DRADELOR.Friend;
using Server;
using Xunit;

namespace Game.Tests
{
    public class FriendTests
    {
        [Fact]
        public void J18_FriendTopSwitchesSectionsAndGoesBackToMyPage()
        {
            Play.Scene("MyPage");
            var shown = Play.Run("click FriendButton", "wait 1", "show");
            // A newline is put before the output so that "FriendTop" matches only at the start of
            // a line, including the first line.
            Assert.Contains("\nFriendTop", "\n" + shown);
            Assert.Contains("label=\"Kai  Lv 15\"", shown);
            Assert.DoesNotContain("friendBattlePresenter", shown);

            Play.Run("click battleButton", "wait 0.2");
            shown = Play.Run("show");
            Assert.Contains("label=\"Battle with Kai?\"", shown);
            Assert.DoesNotContain("friendTopPresenter", shown);

            // The back button is named by its parent path because each presenter has its own
            // `backButton`.
            Play.Run("click friendBattlePresenter/backButton", "wait 0.2");
            shown = Play.Run("show");
            Assert.Contains("friendTopPresenter", shown);
            Assert.DoesNotContain("friendBattlePresenter", shown);

            shown = Play.Run("click inviteButton", "wait 0.5", "show");
            Assert.Contains("FriendInvitation(Clone)", shown);

            // The invitation popup is closed with its header back button first; the FriendTop back
            // button then returns to MyPage.
            Play.Run("click header/backButton", "click friendTopPresenter/backButton", "wait 1");
            Assert.Contains("\nMyPage\n", "\n" + Play.Run("show"));
        }

        [Fact]
        public void J19_GuestIsAskedToLogInAgainAndGoesBackToTheStart()
        {
            // With the default login the player is a guest, so the invite popup shows the login
            // text and no friend icons.
            Play.Scene("MyPage");
            var shown = Play.Run("click InviteButton", "wait 0.5", "show");
            Assert.Contains("NeedLoginText", shown);
            Assert.DoesNotContain("friendIconPrefab(Clone)", shown);

            shown = Play.Run("click btnLineLogin", "show");
            Assert.Contains("label=\"lbl_friend_linefriend2\"", shown);
            // Confirming the prompt sends the player back to the Title scene.
            Assert.Contains("LevelManager: to Title", Play.Run("click positiveButton"));
        }

        [Fact]
        public void J19_LineLoginPagesToTheLastPageAndInvitesOne()
        {
            var login = StandInSettings.Login;
            StandInSettings.Login = "LINE";
            try
            {
                // The login must be set before Title loads, because the first invitee list is
                // requested on the way to MyPage.
                Play.Scene("Title", ("Friend_GetInviteeFriendList", InviteeList(5, 0)));
                // The present count is read before inviting, so that the test can later show it
                // rose by exactly one.
                var presents = Presents(Play.Run("wait 3", "show"));

                var shown = Play.Run("click InviteButton", "wait 1", "show");
                Assert.Contains("label=\"Aoi\"", shown);
                // The reward plate for one invitation is reached, while the plate for three is
                // still locked.
                Assert.Matches("1: Coin x500\"\\s+reachedSprite  sprite=reward_reached", shown);
                Assert.Matches("3: Diamond x20\"\\s+reachedSprite  sprite=reward_locked", shown);
                // 33 friends are two pages of 30: the second page is asked for when the list is dragged to its end.
                var popup = UnityEngine.Object.FindObjectOfType<FriendInvitation>();
                // The popup keeps its page count in a private field, which is read here by
                // reflection.
                var loadedPageNum = typeof(FriendInvitation).GetField("loadedPageNum", BindingFlags.NonPublic | BindingFlags.Instance);
                Assert.Equal(1, loadedPageNum.GetValue(popup));
                // The next page's reply carries Friend 31 to 33, so the list holds all 33 friends
                // after the drag.
                GameServerStandIn.Override("Friend_GetInviteeFriendList", InviteeList(5, 0, 31, 3));
                // Dragging 6000 units to the left takes the list past its end, which makes the
                // popup request page 2.
                shown = Play.Run("drag FriendInvitation(Clone)/scrollView -6000 0", "wait 1", "show");
                Assert.Equal(2, loadedPageNum.GetValue(popup));
                Assert.Contains("label=\"Friend 33\"", shown);

                shown = Play.Run("click friendIconPrefab(Clone)#1/inviteButton", "show");
                Assert.Contains("InviteConfirmPopup(Clone)", shown);

                // The server now counts Aoi as invited.
                GameServerStandIn.Override("Friend_GetInviteeFriendList", InviteeList(4, 1));
                shown = Play.Run("click InviteConfirmPopup(Clone)/inviteButton", "wait 1", "show");
                // Aoi's invite button turns off, a SEND_INVITE line is printed and the result
                // popup opens.
                Assert.Matches("Aoi\"\\s+inviteButton  button=off", shown);
                Assert.Contains("SEND_INVITE", shown);
                Assert.Contains("InviteResultPopup(Clone)", shown);
                Assert.Equal(presents + 1, Presents(shown));
            }
            finally { StandInSettings.Login = login; }
        }

        [Fact]
        public void J19_NoInvitationLeftShowsTheLimitInsteadOfTheConfirm()
        {
            var login = StandInSettings.Login;
            StandInSettings.Login = "LINE";
            try
            {
                // A reply with `rest_invitation_count` 0 makes the first invite click open the
                // limit popup instead of the confirm popup.
                Play.Scene("Title", ("Friend_GetInviteeFriendList", InviteeList(0, 0)));
                Play.Run("wait 3", "click InviteButton", "wait 1", "click friendIconPrefab(Clone)#1/inviteButton");
                var shown = Play.Run("show");
                Assert.Contains("label=\"lbl_friend_invitation_limit_popup\"", shown);
                Assert.DoesNotContain("InviteConfirmPopup", shown);
            }
            finally { StandInSettings.Login = login; }
        }

        [Fact]
        public void J20_FriendsAtAStageAreListedWhileTheMapIgnoresPinches()
        {
            var login = StandInSettings.Login;
            StandInSettings.Login = "LINE";
            try
            {
                // The friend button sits on the mini icon of stage 1 in Area1.
                Play.Scene("MissionMap");
                Play.Run("click Area1/1/OneTimeStageScopePosition/StageObjectIcon(Clone)/StageIconMini(Clone)/FriendParent/friendButton", "wait 1");
                var shown = Play.Run("show");
                Assert.Contains("Friend#1  label=\"Kai  Lv 15\"", shown);
                Assert.Contains("Friend#2  label=\"Sora  Lv 21\"", shown);
                Assert.Contains("nextButton  button=off", shown);
                // The output "nothing listens" means no handler took the pinch, so the map ignores
                // it while the popup is open.
                Assert.Contains("nothing listens", Play.Run("pinch in"));

                Play.Run("click MissionFriendPopup(Clone)/closeButton");
                Assert.DoesNotContain("MissionFriendPopup", Play.Run("show"));
                // Once the popup is closed, the map handles the pinch again.
                Assert.DoesNotContain("nothing listens", Play.Run("pinch in"));
            }
            finally { StandInSettings.Login = login; }
        }

        /// <summary>A page of Aoi, Ren and Friend first .. first + count - 1 (a full page of 30 by default) of 33 friends.</summary>
        static string InviteeList(int rest, int aoiInvited, int first = 3, int count = 28) =>
            "{\"res_status\":0,\"sv\":1,\"friend_list\":[{\"friend_id\":\"U1001\",\"name\":\"Aoi\",\"is_invited\":" + aoiInvited +
            "},{\"friend_id\":\"U1002\",\"name\":\"Ren\",\"is_invited\":1}" +
            string.Concat(Enumerable.Range(first, count).Select(i => $",{{\"friend_id\":\"U{1000 + i}\",\"name\":\"Friend {i}\"}}")) + "],\"total_friend\":33,\"rest_invitation_count\":" + rest +
            ",\"coin_amount\":500,\"total_invitation\":2,\"reward_id\":1}";

        /// <summary>
        /// Reads the number from the label "Presents N" in the printed tree.
        /// </summary>
        static int Presents(string shown) => int.Parse(Regex.Match(shown, "label=\"Presents (\\d+)\"").Groups[1].Value);
    }
}

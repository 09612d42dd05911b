using System.Reflection;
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
            Assert.Contains("\nFriendTop", "\n" + shown);
            Assert.Contains("label=\"Kai  Lv 15\"", shown);
            Assert.DoesNotContain("friendBattlePresenter", shown);

            shown = Play.Run("click battleButton", "wait 0.2", "show");
            Assert.Contains("label=\"lbl_friend_battle_confirm Kai\"", shown);
            Assert.DoesNotContain("friendTopPresenter", shown);

            shown = Play.Run("click friendBattlePresenter/backButton", "wait 0.2", "show");
            Assert.Contains("friendTopPresenter", shown);
            Assert.DoesNotContain("friendBattlePresenter", shown);

            shown = Play.Run("click inviteButton", "wait 0.5", "show");
            Assert.Contains("FriendInvitation(Clone)", shown);

            shown = Play.Run("click header/backButton", "click friendTopPresenter/backButton", "wait 1", "show");
            Assert.Contains("\nMyPage", "\n" + shown);
        }

        [Fact]
        public void J19_GuestIsAskedToLogInAgainAndGoesBackToTheStart()
        {
            Play.Scene("MyPage");
            var shown = Play.Run("click InviteButton", "wait 0.5", "show");
            Assert.Contains("NeedLoginText", shown);
            Assert.DoesNotContain("friendIconPrefab(Clone)", shown);

            shown = Play.Run("click btnLineLogin", "show");
            Assert.Contains("label=\"lbl_friend_linefriend2\"", shown);
            Assert.Contains("LevelManager: to Title", Play.Run("click positiveButton"));
        }

        [Fact]
        public void J19_LineLoginPagesToTheLastPageAndInvitesOne()
        {
            var login = StandInSettings.Login;
            StandInSettings.Login = "LINE";
            try
            {
                Play.Scene("Title");
                var shown = Play.Run("wait 3", "show");
                Assert.Contains("label=\"Presents 3\"", shown);

                shown = Play.Run("click InviteButton", "wait 1", "show");
                Assert.Contains("label=\"Aoi\"", shown);
                Assert.Contains("label=\"lbl_friend_pasnow\"", shown);
                // 33 friends are two pages of 30: the last page is loaded too.
                var popup = UnityEngine.Object.FindObjectOfType<FriendInvitation>();
                Assert.Equal(2, typeof(FriendInvitation).GetField("loadedPageNum", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(popup));

                shown = Play.Run("click friendIconPrefab(Clone)#1/inviteButton", "show");
                Assert.Contains("InviteConfirmPopup(Clone)", shown);

                shown = Play.Run("click InviteConfirmPopup(Clone)/inviteButton", "wait 1", "show");
                Assert.Contains("SEND_INVITE", shown);
                Assert.Contains("InviteResultPopup(Clone)", shown);
                Assert.Contains("label=\"Presents 4\"", shown);
            }
            finally { StandInSettings.Login = login; }
        }
    }
}

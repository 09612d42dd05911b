/*
 * Drives the present box through scripted UI commands and checks what the show command prints. It
 * covers paging, deadline labels, an empty box, claiming one present or all of them, and leaving
 * the box. Every test starts from the title scene through OpenBox, so each begins with freshly
 * loaded player data. Pages after the first come from replies injected with
 * GameServerStandIn.Override, which must be set before the click that fetches the index again.
 */
using System;
using System.Linq;
using Server;
using Xunit;

namespace Game.Tests
{
    public class PresentBoxTests
    {
        /// <summary>From the title to MyPage, then into the present box; returns what show prints there.</summary>
        static string OpenBox()
        {
            Play.Scene("Title");
            // The three-second wait lets the title hand over to MyPage before the button exists.
            // The one-second wait lets the box get its index reply before show prints.
            return Show("wait 3", "click PresentBoxButton", "wait 1");
        }

        /// <summary>Runs the commands, then returns what show prints.</summary>
        static string Show(params string[] commands)
        {
            Play.Run(commands);
            // The output of the commands is discarded and only what show prints is returned, so
            // log lines from clicks never reach the assertions.
            return Play.Run("show");
        }

        /// <summary>A Presentbox_Index reply: the count, then rows of (id, present type, resource type, amount, deadline).</summary>
        static string Index(int count, params (int id, int type, int resource, int amount, DateTime deadline)[] rows) =>
            "{\"res_status\":0,\"sv\":1,\"present_cnt\":" + count + ",\"t_user_present_box\":[" + string.Join(",", rows.Select(r =>
                $"{{\"id\":{r.id},\"present_type\":{r.type},\"resource_type\":{r.resource},\"resource_id\":0,\"amount\":{r.amount},\"limited_at\":\"{r.deadline:yyyy-MM-dd HH:mm:ss}\"}}")) + "]}";

        [Fact]
        public void J10_BrowsePagesOfEightWithExpiryAndAnEmptyBox()
        {
            // The default index has ten presents. Eight cells on page 1 with no ninth means a page
            // holds eight, so ten presents make two pages.
            var shown = OpenBox();
            Assert.Contains("PresentBoxPageLabel  label=\"1\"", shown);
            Assert.Contains("MaxPageLabel  label=\"2\"", shown);
            Assert.Contains("PresentBoxCell(Clone)#8", shown);
            Assert.DoesNotContain("PresentBoxCell(Clone)#9", shown);
            Assert.Contains("PresentTypeLabel  label=\"lbl_friend_friendpresent\"", shown);
            Assert.Contains("PresentTypeLabel  label=\"lbl_presentbox_early\"", shown);
            // Assert.Single fails on zero or several matches, so exactly one row on the page is
            // past its deadline.
            Assert.Single(shown.Split('\n'), l => l.Contains("label=\"lbl_presentbox_kigenout\""));
            // The other seven rows each have at least a day left and show whole days.
            Assert.Equal(7, shown.Split('\n').Count(l => l.Contains("WarningLabel  label=\"") && l.EndsWith(" days left\"")));
            Assert.Contains("PageNextBtn", shown);
            Assert.DoesNotContain("PagePrevBtn", shown);
            // The count label shows present_cnt, the total over all pages, not the eight cells on
            // this page.
            Assert.Contains("label=\"Presents 10\"", shown);

            // Page 2 holds the last two; under a day left shows hours and minutes.
            GameServerStandIn.Override("Presentbox_Index", Index(10, (109, 1, 7, 30, DateTime.Now.AddHours(5.5)), (110, 3, 4, 10, DateTime.Now.AddDays(3.5))));
            // present_cnt stays 10 in the override, so there are still two pages and page 2 is the
            // last.
            shown = Show("click PageNextBtn", "wait 1");
            Assert.Contains("PresentBoxPageLabel  label=\"2\"", shown);
            Assert.Contains("PresentBoxCell(Clone)#2", shown);
            Assert.DoesNotContain("PresentBoxCell(Clone)#3", shown);
            // The deadline is cut to whole seconds and time passes before the label is drawn. The
            // time left is therefore just under 5.5 hours and shows 29 minutes, not 30.
            Assert.Contains("WarningLabel  label=\"5 h 29 min left\"", shown);
            // 3.5 days left shows as whole days, 3.
            Assert.Contains("WarningLabel  label=\"3 days left\"", shown);
            Assert.Contains("PagePrevBtn", shown);
            Assert.DoesNotContain("PageNextBtn", shown);

            // An empty reply reloads the page as an empty box. The page label then reads 0 rather
            // than 1, and the claim-all button is switched off.
            GameServerStandIn.Override("Presentbox_Index", Index(0));
            shown = Show("click PagePrevBtn", "wait 1");
            Assert.Contains("EmptyMessageLabel", shown);
            Assert.Contains("ReceiveAllBtn  button=off", shown);
            Assert.Contains("PresentBoxPageLabel  label=\"0\"", shown);
            Assert.DoesNotContain("PresentBoxCell", shown);
            Assert.Contains("label=\"Presents 0\"", shown);
        }

        [Fact]
        public void J11_ClaimOneShowsItsPopupAndClaimAllReportsReceivedAndExpired()
        {
            OpenBox();
            // The first cell's claim opens the basic popup, showing the amount and the diamond
            // total after the claim.
            var shown = Show("click PresentBoxCell(Clone)#1/btn", "wait 1");
            Assert.Contains("BasicConfirmationPopup(Clone)", shown);
            Assert.Contains("amountLabel  label=\"x50\"", shown);
            Assert.Contains("diamondLabel  label=\"350\"", shown);

            shown = Show("click BasicConfirmationPopup(Clone)/button", "wait 2", "click PresentBoxCell(Clone)#3/btn", "wait 1");
            Assert.DoesNotContain("BasicConfirmationPopup(Clone)", shown);
            // Cell 3 is an early present, so it gets its own popup with the stamina amount.
            Assert.Contains("EarlyConfirmationPopup(Clone)", shown);
            Assert.Contains("staminaAmount  label=\"x100\"", shown);

            // The expired one is not in the server's received list.
            shown = Show("click EarlyConfirmationPopup(Clone)/btn", "wait 2", "click PresentBoxCell(Clone)#8/btn", "wait 1");
            // Cell 8 has expired, so its popup lists it under not received.
            Assert.Contains("lblNotReceived  label=\"lbl_common_coin\"", shown);

            // Claim all sends the page; the reloaded page has what is left.
            GameServerStandIn.Override("Presentbox_Index", Index(2, (109, 1, 7, 30, DateTime.Now.AddDays(3)), (110, 3, 4, 10, DateTime.Now.AddDays(3))));
            shown = Show("click ConfirmationExpirationPopup(Clone)/btn", "wait 2", "click ReceiveAllBtn", "wait 1");
            // The received label joins each claimed item on its own line, in page order.
            Assert.Contains("lblReceived  label=\"lbl_common_diamond x50\\nlbl_common_coin x1000\\nlbl_common_coin x100\\nEXP Chip S x3\\nMedic x1\\nCaptain Hale x1\\nlbl_common_arenapoint x200\"", shown);
            Assert.Contains("ConfirmationExpirationPopup(Clone)", shown);
            Assert.Contains("label=\"Presents 2\"", shown);
            Assert.Contains("MaxPageLabel  label=\"1\"", shown);
            Assert.DoesNotContain("PresentBoxCell(Clone)#3", shown);

            // Closing the expiration popup reveals the result popup under it. Closing both leaves
            // no popup at all.
            shown = Show("click ConfirmationExpirationPopup(Clone)/btn", "click ReceiveResultPopup(Clone)/btn");
            Assert.DoesNotContain("Popup(Clone)", shown);
        }

        [Fact]
        public void J12_BackOrHomeLeavesTheBoxForMyPageMain()
        {
            OpenBox();
            // Back returns to MyPage main: its present box button is found again and the box
            // presenter is gone.
            var shown = Show("click header/backButton", "wait 0.5");
            Assert.Contains("PresentBoxButton", shown);
            Assert.DoesNotContain("presentBoxPresenter", shown);

            shown = Show("click PresentBoxButton", "wait 1");
            Assert.Contains("titleLabel  label=\"lbl_mypage_present\"", shown);
            Assert.DoesNotContain("PresentBoxButton", shown);

            // The home button from the box also lands on MyPage main.
            shown = Show("click header/homeButton", "wait 0.5");
            Assert.Contains("PresentBoxButton", shown);
            Assert.DoesNotContain("presentBoxPresenter", shown);
        }
    }
}

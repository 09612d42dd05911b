/*
 * Tests the gacha screens, from the top list through the draw effects to the result list, by
 * playing scenes and matching the printed UI tree. `Top` loads Title with the given server replies
 * and goes on to the gacha top. `Results` cuts the draw reply so that one- and seven-result cases
 * can be played, and other tests edit the master data or the User_Load and Gacha_Top replies. The
 * tests check the tab and dot selection, the refusals before a draw, and the steps through the
 * effect scenes. They also check the ordering and row layout of the result list.
 */
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Server;
using Xunit;

namespace Game.Tests
{
    public class GachaTests
    {
        /// <summary>From the title through MyPage to the gacha top, the server answering as given.</summary>
        static string Top(params (string, string)[] replies)
        {
            Play.Scene("Title", replies);
            // The 3 s wait reaches MyPage and the 2 s wait lets the gacha top load before the tree
            // is printed.
            return Play.Run("wait 3", "click GachaButton", "wait 2", "show");
        }

        /// <summary>The stand-in's draw reply cut to its first count results.</summary>
        static (string, string) Results(int count)
        {
            var reply = JsonNode.Parse(File.ReadAllText(Path.Combine(GameServerStandIn.DataFolder, "Gacha_Execute.json")));
            // Each result is deep-cloned because a `JsonNode` can belong to only one parent, and
            // adding one that is still in the old array to a new `JsonArray` throws.
            var results = reply["gacha_result"].AsArray().Take(count).Select(r => r.DeepClone()).ToArray();
            reply["gacha_result"] = new JsonArray(results);
            return ("Gacha_Execute", reply.ToJsonString());
        }

        [Fact]
        public void J13_TopListsTheGachasByTypeWithTheFeaturedUnit()
        {
            var shown = Top();
            Assert.Contains("gachaName  label=\"Unit Gacha x1\"", shown);
            Assert.Contains("UnitName  label=\"Valkyrie\"", shown);
            Assert.Contains("LvLabel  label=\"70\"", shown);
            Assert.Contains("HpLabel  label=\"22737\"", shown);
            // The trailing newline makes sure the sprite name is exactly "Rarity".
            Assert.Contains("stars5  sprite=Rarity\n", shown);
            // The damage figure is matched as any number, so only the wording of the description
            // is fixed.
            Assert.Matches(new Regex("UnitSpecialSkillDescription  label=\"Fires every weapon at once: \\d+ damage to every enemy, 90% chance to stun.\""), shown);
            Assert.Contains("Dot1", shown);
            Assert.DoesNotContain("Dot2", shown);

            // Dot1 is the second dot, so it picks the tab's second gacha, which is the x11 draw
            // here.
            shown = Play.Run("click Dot1", "show");
            Assert.Contains("gachaName  label=\"Unit Gacha x11\"", shown);
            Assert.Contains("priceLabel  label=\"250\"", shown);

            // The daily free draw costs nothing; the tab shows the featured unit's free hours.
            shown = Play.Run("click normalTab", "show");
            Assert.Contains("gachaName  label=\"Normal Gacha x1\"", shown);
            Assert.Contains("priceLabel  label=\"0\"", shown);
            // The `\n` in the expected label stands for newlines inside the label's text.
            Assert.Contains("gachaRules  label=\"lbl_gacha_free\\n7 draws left\\nFree draws 12:00 〜 13:00\"", shown);
            Assert.Contains("Dot2", shown);
            // The same dot as on the unit tab picks this tab's second gacha.
            Assert.Contains("gachaName  label=\"Normal Gacha x11\"", Play.Run("click Dot1", "show"));

            shown = Play.Run("click eventTab", "show");
            // The event gacha shows a closing time that has already passed. J14 shows its draw
            // being refused.
            Assert.Contains("gachaRules  label=\"3 draws left\\nUntil 2020/02/01 00:00 lbl_gacha_closed\"", shown);
            Assert.Contains("UnitName  label=\"Leviathan\"", shown);
        }

        [Fact]
        public void J13_TheFeaturedUnitsHpColourAndPreviewFollowTheUnitShown()
        {
            // Leviathan with 6000 base HP tops 50000: its HP is shown high, Valkyrie's after it plain again.
            Top(Play.Master("\"hp\":5000,\"speed\":60", "\"hp\":6000,\"speed\":60"));
            var hp = UnityEngine.GameObject.Find("HpLabel").GetComponent<DRADELOR.UIAnimatableColor>();
            Play.Run("click eventTab");
            // Leviathan's HP label takes the high-status colour, and going back to Valkyrie on the
            // unit tab resets it to white.
            Assert.Equal(DRADELOR.Constants.GachaHighStatusColor, hp.color);
            Play.Run("click unitTab");
            Assert.Equal(UnityEngine.Color.white, hp.color);

            // Bastion shown and left before its model is in: its preview does not go on under Valkyrie's.
            Top();
            // Switching back to the unit tab shows Bastion, and it is left before its model
            // finishes loading.
            Play.Run("click normalTab", "click unitTab", "wait 1");
            var bastion = UnityEngine.GameObject.Find("1000002(Clone)").GetComponentsInChildren<UnityEngine.Animator>()[0];
            // The trigger is cleared first, so that the later check can only be true if something
            // set it during the 6.5 s wait.
            bastion.ResetTrigger("Win");
            Play.Run("wait 6.5");
            Assert.False(bastion.GetBool("Win"));

            // A skill effect replayed every 6 s: a renderer of it is lifted over the UI once, not on each replay.
            var features = new Regex("\"skill_effect_flag\": 0").Replace(File.ReadAllText(Path.Combine(GameServerStandIn.DataFolder, "Gacha_Top.json")), "\"skill_effect_flag\": 1", 1);
            Top(("Gacha_Top", features));
            // A renderer is added to the effect's Hit object so that its material's render queue
            // can be read after two 6 s replays.
            var renderer = UnityEngine.GameObject.Find("FullBurst01(Clone)/Hit").AddComponent<UnityEngine.Renderer>();
            Play.Run("wait 12.5");
            Assert.Equal(5000, renderer.material.renderQueue);
        }

        [Fact]
        public void J14_DrawsAreRefusedForAClosedGachaShortCoinsAndFullPilots()
        {
            Top();
            // The event tab's gacha is closed, so a draw opens the unavailable popup and no scene
            // change is printed.
            var shown = Play.Run("click eventTab", "click drawButton", "show");
            Assert.Contains("UnavalableGachaPopup(Clone)", shown);
            Assert.DoesNotContain("LevelManager", shown);
            Assert.DoesNotContain("UnavalableGachaPopup(Clone)", Play.Run("click btnYes", "show"));

            // Dot2 on the normal tab is the Deluxe x11 draw, which costs more coins than the
            // player holds.
            shown = Play.Run("click normalTab", "click Dot2", "click drawButton", "show");
            Assert.Contains("lblTitle  label=\"Deluxe Gacha x11\"", shown);
            Assert.Contains("lblMessage  label=\"Not enough lbl_common_coin\"", shown);
            Assert.DoesNotContain("NotEnoughCurrencyPopup(Clone)", Play.Run("click btnNo", "show"));

            var load = JsonNode.Parse(File.ReadAllText(Path.Combine(GameServerStandIn.DataFolder, "User_Load.json")));
            var pilots = load["t_user_pilot"].AsArray();
            // Adds 198 pilots with user ids 3 to 200 to the player's pilots. This makes any draw
            // that could give a pilot open the overlimit popup.
            for (var id = 3; id <= 200; id++) pilots.Add(JsonNode.Parse("{\"user_pilot_id\": " + id + ", \"user_id\": 100001, \"pilot_id\": 2000003, \"level\": 1, \"max_lv\": 30}"));
            shown = Top(("User_Load", load.ToJsonString()));
            shown = Play.Run("click drawButton", "show");
            Assert.Contains("PilotOverlimitPopup(Clone)", shown);
            Assert.DoesNotContain("LevelManager", shown);
            // The popup's positive button leads to pilot training instead of drawing.
            Assert.Contains("LevelManager: to PilotTraining", Play.Run("click positive", "wait 0.5"));
        }

        [Fact]
        public void J14_DrawsReachTheirEffectScenes()
        {
            Top();
            var shown = Play.Run("click drawButton", "wait 1", "show");
            Assert.Contains("LevelManager: to UnitGachaEffect", shown);
            Assert.Contains("\nUnitGachaEffect", shown);

            // The `scene Gacha` command goes back to the gacha top so that the normal draw can be
            // tried in the same test.
            shown = Play.Run("scene Gacha", "wait 2", "click normalTab", "click drawButton", "wait 1", "show");
            Assert.Contains("LevelManager: to NormalGachaEffect", shown);
            Assert.Contains("\nNormalGachaEffect", shown);
        }

        [Fact]
        public void J15_NormalDrawStepsThroughTheRewardsThenListsThem()
        {
            Top();
            // The cockpit is clicked twice with a pause in between before the first reward is
            // shown.
            var shown = Play.Run("click normalTab", "click drawButton", "wait 2", "click CockpitButton", "wait 0.5", "click CockpitButton", "wait 2", "show");
            Assert.Contains("rewardName  label=\"Medic\"", shown);
            shown = Play.Run("click NextItemButton", "wait 1.5", "show");
            Assert.Contains("rewardName  label=\"Lancer\"", shown);
            // Skipping with rewards left goes straight to the result list.
            shown = Play.Run("click skipButton", "wait 2", "show");
            Assert.Contains("LevelManager: to GachaResult", shown);

            // A single reward: after it, Next ends the effect and leads back to the gacha top.
            Top(Results(1));
            shown = Play.Run("click normalTab", "click drawButton", "wait 2", "click CockpitButton", "wait 0.5", "click CockpitButton", "wait 2", "show");
            Assert.Contains("rewardName  label=\"Medic\"", shown);
            Assert.DoesNotContain("skipButton", shown);
            shown = Play.Run("click NextItemButton", "wait 2", "show");
            // The newline after "Gacha" rules out GachaResult and the effect scenes, so this is
            // the gacha top itself.
            Assert.Contains("LevelManager: to Gacha\n", shown);
            Assert.Contains("gachaName  label=\"Normal Gacha x1\"", shown);
        }

        [Fact]
        public void J16_UnitDrawRevealsEachUnitThenListsThem()
        {
            Top();
            var shown = Play.Run("click Dot1", "click drawButton", "wait 1", "show");
            // The drawn unit's texture id may be any one of 1000000 to 1000009.
            Assert.Matches(new Regex("unit  texture=UnitColor100000\\d"), shown);
            shown = Play.Run("wait 8", "show");
            // Which unit comes first is not fixed, so its description is looked up by the name
            // that was shown.
            var first = Regex.Match(shown, "unitName  label=\"(\\w+)\"").Groups[1].Value;
            var descriptions = new System.Collections.Generic.Dictionary<string, string> {
                { "Lancer", "A light close-range unit." }, { "Bastion", "A heavy defensive unit." }, { "Medic", "A support unit that repairs allies." },
                { "Valkyrie", "A top-class beam striker." }, { "Leviathan", "A mobile armor of overwhelming size." } };
            Assert.Contains("unitDescription  label=\"" + descriptions[first] + "\"", shown);

            shown = Play.Run("click nextBtn", "wait 4", "show");
            // The second reveal is either a blueprint name or a blueprint amount of x-1.
            Assert.Matches(new Regex("nameLabel  label=\"\\w+ Blueprint\"|amountLabel  label=\"x-1\""), shown);
            shown = Play.Run("click skipButton", "wait 2", "show");
            Assert.Contains("LevelManager: to GachaResult", shown);

            // One unit: no skip, and Next after it goes back to the gacha top.
            Top(Results(1));
            shown = Play.Run("click drawButton", "wait 6", "show");
            Assert.Contains("unitName  label=\"Medic\"", shown);
            Assert.DoesNotContain("skipButton", shown);
            shown = Play.Run("click nextBtn", "wait 2", "show");
            Assert.Contains("LevelManager: to Gacha\n", shown);
            Assert.Contains("gachaName  label=\"Unit Gacha x1\"", shown);
        }

        [Fact]
        public void J17_ResultListSplitsSevenIntoTwoRowsAndKeepsElevenInOne()
        {
            Top(Results(7));
            var shown = Play.Run("click drawButton", "wait 1", "click skipButton", "wait 2", "show");
            Assert.DoesNotContain("Exception", shown);
            // A star per rarity: 6 + 6 + 5 + 4 + 4 + 3 + 3.
            Assert.Equal(31, Regex.Matches(shown, "\n +Star\\d").Count);
            var top = shown.Substring(shown.IndexOf("TopResultContainer"));
            // Seven results are split into a top row of four and a bottom row of three, while
            // eleven fit in a single center row.
            Assert.StartsWith("TopResultContainer\n      4_line(Clone)", top);
            Assert.Contains("BottomResultContainer\n      3_line(Clone)", shown);
            // By rarity, highest first: Valkyrie and Leviathan (6), Medic (5), Bastion (4), then Lancer (3).
            var names = Regex.Matches(shown, "itemName  label=\"(\\w+)( Blueprint)?\"").Select(m => m.Groups[1].Value).ToArray();
            Assert.Equal(new[] { "Valkyrie", "Leviathan", "Medic", "Bastion", "Bastion", "Lancer", "Lancer" }, names);
            Assert.Contains("LevelManager: to Gacha\n", Play.Run("click NextButton", "wait 2"));

            Top();
            // The unmodified reply has eleven results, and they all go into one 11_line row.
            shown = Play.Run("click drawButton", "wait 1", "click skipButton", "wait 2", "show");
            Assert.Contains("CenterResultContainer\n      11_line(Clone)", shown);
            Assert.Equal(11, Regex.Matches(shown, "itemName").Count);
        }
    }
}

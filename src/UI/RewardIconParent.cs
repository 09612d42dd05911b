/*
 * SetReward switches on resource_type. Parts, unit or blueprint, and pilot each fill their own
 * icon, and every other type is shown as a currency sprite. All four visuals are switched on every
 * call, so reusing the icon for another reward leaves nothing of the last one.
 */
using DRADELOR.Model;
using UnityEngine;

namespace DRADELOR.UI {
    /// <summary>
    /// Shows one reward: the icon of its kind (parts, unit or blueprint, pilot, or the currency's
    /// sprite), its name and, when asked, its amount.
    /// </summary>
    public class RewardIconParent : MonoBehaviour {
        [SerializeField] PartsIcon partsIcon;
        [SerializeField] UnitBlueprintIcon unitIcon;
        [SerializeField] PilotIcon pilotIcon;
        [SerializeField] UISprite currencySprite;
        [SerializeField] UILabel nameLabel;
        [SerializeField] UILabel amountLabel;

        public void SetReward(ResourcePair reward, bool showAmount) {
            var type = reward.resource_type;
            partsIcon.gameObject.SetActive(type == ResourceType.Parts);
            // Unit and Blueprint share one icon; IsBluePrint below tells them apart.
            unitIcon.gameObject.SetActive(type == ResourceType.Unit || type == ResourceType.Blueprint);
            pilotIcon.gameObject.SetActive(type == ResourceType.Pilot);
            currencySprite.gameObject.SetActive(false);
            switch (type) {
                case ResourceType.Parts: partsIcon.PartsId.Value = reward.resource_id; break;
                case ResourceType.Unit:
                case ResourceType.Blueprint:
                    unitIcon.UnitID.Value = reward.resource_id;
                    unitIcon.IsBluePrint.Value = type == ResourceType.Blueprint;
                    break;
                case ResourceType.Pilot: pilotIcon.PilotId.Value = reward.resource_id; break;
                default:
                    currencySprite.gameObject.SetActive(true);
                    // Types other than Coin, Diamond and ArenaPoint fall to the ExPoint sprite.
                    currencySprite.spriteName = type == ResourceType.Coin ? "IconCoin" : type == ResourceType.Diamond ? "IconRuby" : type == ResourceType.ArenaPoint ? "ArenaPoint" : "ImgIconExPoint";
                    break;
            }
            nameLabel.text = reward.name;
            // Written even when hidden, so an amount of 5 gives x5, ready for when the label is
            // shown.
            amountLabel.text = "x" + reward.amount;
            amountLabel.gameObject.SetActive(showAmount);
        }
    }
}

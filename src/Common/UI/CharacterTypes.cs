using UnityEngine;

namespace DRADELOR.Common.UI {
    /// <summary>
    /// A unit's type (attack, defence, support, ...): its icon and its name.
    /// </summary>
    public class CharacterTypes : MonoBehaviour {
        [SerializeField] UISprite icon;
        [SerializeField] UILabel typeName;

        public void Init(UnitType type) {
            icon.spriteName = "IconUnitType" + (int)type;
            typeName.text = Localization.Get("lbl_unittype_" + type.ToString().ToLower());
        }
    }
}

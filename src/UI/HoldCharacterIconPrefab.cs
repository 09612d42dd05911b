using UnityEngine;

namespace DRADELOR.UI {
    /// <summary>
    /// Base of a character picture whose long press opens the held character's detail popup;
    /// SetHoldPopup says which owned character that is (null: none, the press does nothing). The
    /// detail popups are not part of this slice, so it is not kept.
    /// </summary>
    public class HoldCharacterIconPrefab : MonoBehaviour {
        public void SetHoldPopup(Model.Character character) {
        }
    }
}

/*
 * Awake hides the object, SetEvent replaces the label text and Show makes it visible.
 */
using System.Collections.Generic;
using System.Linq;
using DRADELOR.Shop;
using UnityEngine;

namespace DRADELOR.Event {
    /// <summary>The campaign banner: one line for each running campaign; hidden until Show.</summary>
    public class EventHeaderPresenter : MonoBehaviour {
        [SerializeField] UILabel messageLabel;

        void Awake() {
            gameObject.SetActive(false);
        }

        public void SetEvent(IEnumerable<ShopEvent> events) {
            // Each line is the message, then " ~" and toDate as month/day hour:minute; no events
            // leave the label empty.
            messageLabel.text = string.Join("\n", events.Select(e => e.Message() + " ~" + e.toDate.ToString("MM/dd HH:mm")));
        }

        public void Show() {
            gameObject.SetActive(true);
        }
    }
}

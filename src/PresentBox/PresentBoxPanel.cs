/*
 * Shows and hides the panel by toggling its GameObject's active state.
 */
using UnityEngine;

namespace DRADELOR.PresentBox
{
    public class PresentBoxPanel : MonoBehaviour
    {
        public void Open()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            // Deactivating also hides every child object of the panel.
            gameObject.SetActive(false);
        }
    }
}

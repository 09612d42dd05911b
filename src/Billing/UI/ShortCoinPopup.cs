using DRADELOR.UI;

namespace DRADELOR.Billing.UI {
    /// <summary>The popup for too few coins; the shop keeps a field of it but never shows it.</summary>
    public class ShortCoinPopup : UIPopup {
    }
}

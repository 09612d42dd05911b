/*
 * Shows or hides an event notifier for the given event situations.
 */
namespace DRADELOR.Event {

    public interface IAnotherSceceEventNotifier {
        void SetNotifierSituations(params EventSituation[] situation);
        void Show();
        void Hide();
    }

}

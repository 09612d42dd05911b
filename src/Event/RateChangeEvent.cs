namespace DRADELOR.Event {
    /// <summary>A discount event (IEventService.FindDiscountEvent); nothing in this slice makes one.</summary>
    public class RateChangeEvent {
    }
}

namespace DRADELOR.Event {
    /// <summary>The kind of an event (IEvent.Type); no kind is run in this slice.</summary>
    public enum EventType {
    }
}

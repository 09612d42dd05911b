namespace DRADELOR.Event {
    /// <summary>A place in the game where an event can be announced; none is run in this slice.</summary>
    public enum EventSituation {
    }
}

namespace DRADELOR.Event {
    /// <summary>A story challenge-count event (IEventService.FindChallengeCountEvent); nothing in this slice makes one.</summary>
    public class StoryChallengeCountEvent {
    }
}

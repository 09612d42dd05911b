namespace DRADELOR.Event {
    /// <summary>A stamina event (IEventService.FindStaminaEvent); nothing in this slice makes one.</summary>
    public class StaminaEvent {
    }
}

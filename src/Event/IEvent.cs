/*
 * An event's type, main numeric value and message.
 */
namespace DRADELOR.Event {
    
    public interface IEvent {
        EventType Type { get; }
        float MainValue { get; }
        string Message { get; }
    }

}

// Stand-in for the game engine's UnityEngine.EventSystems: handler interfaces and ExecuteEvents.
using System.Linq;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }

    public class BaseEventData { }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        /// <summary>Calls the function on each active component of the target that handles T; true when one did.</summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            if (target == null || !target.activeInHierarchy) return false;
            var handlers = target.components.OfType<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled).ToList();
            foreach (var h in handlers)
                try { functor(h, eventData); } catch (System.Exception e) { Debug.LogException(e); }
            return handlers.Count > 0;
        }
    }
}

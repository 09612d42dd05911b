/*
 * Unity event-system handler that receives a callback when a scene has initialized.
 */
using UnityEngine.EventSystems;

namespace DRADELOR.CustomEvent {
	public interface ISceneInitializedHandler : IEventSystemHandler	{
		void OnSceneInitialized();
	}
}

/*
 * Lets trackers read a target's flip, scale and position at a top, center or bottom pivot.
 */
using UnityEngine;

namespace DRADELOR.Battle{
	public interface ITrackableTarget{
		bool FlipX { get; }
		float Scale { get; }
		Vector3 GetPosition( TrackingPivot pivot );
	}

	public enum TrackingPivot{
		Top,
		Center,
		Bottom
	}
}

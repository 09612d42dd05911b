/*
 * Gesture data carrying a world-speed rate and a delta time.
 */
using UnityEngine;

namespace DRADELOR.MissionMap{
	public struct GestureInfo{

		public float rate;		// ワールドスピードの倍率
		public float deltaTime;	// Time.fixedDeltaTimeの二倍の値
	}
}

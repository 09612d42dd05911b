/*
 * Pinch gestures; according to the notes, pinch-in enlarges the view and pinch-out shrinks it.
 */
using UnityEngine;
namespace DRADELOR.MissionMap {
	public enum PinchType {
		PINCH_IN,         //表示を拡大
		PINCH_OUT,         //表示を縮小
	}
}

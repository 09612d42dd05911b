/*
 * Left, center or right for gacha effects, numbered 0 to 2.
 */
namespace DRADELOR.GachaEffects {
	public enum DIR {
		LEFT   = 0,
		CENTER = 1,
		RIGHT  = 2,
	}
}

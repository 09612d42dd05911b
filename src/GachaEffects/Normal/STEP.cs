/*
 * Normal gacha effect steps, from standby through touch and items to end.
 */
namespace DRADELOR.GachaEffects.Normal{
	public enum STEP{
		STANBY          = 0,
		TOUCH_SCREEN    = 1,
		ITEM            = 2, 
		FINAL_ITEM      = 3, 
		END             = 4
	}

}

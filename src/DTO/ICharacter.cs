/*
 * Common read view of a character: ID, level, max level, rarity and plan count.
 */
namespace DRADELOR.DTO{
	public interface ICharacter {
        int ID      {get;}
        int lv      {get;}
        int max_lv  {get;}
        int rarity  {get;}
        int plan_cnt{get;}
	}
}

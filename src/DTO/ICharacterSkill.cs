/*
 * Read view of a character skill: user ID, its own ID and skill ID.
 */
namespace DRADELOR.DTO{
	public interface ICharacterSkill {
        int user_id {get;}
        int ID      {get;}    
        int skill_id{get;}  
	}
}

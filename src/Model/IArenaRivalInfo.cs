/*
 * An arena rival's ID, name, ranking, leader unit, total power, country and read-only deck.
 */
namespace DRADELOR.Model {
    public interface IArenaRivalInfo {
		int				UserID			{get;}
		string			UserName		{get;}
		int				Ranking			{get;}
		int				LeaderMSID		{get;}
		int				TotalPower		{get;}
		string			CountryCode		{get;}
        ReadOnlyDeck    ReadOnlyDeck    {get;}
    }
}

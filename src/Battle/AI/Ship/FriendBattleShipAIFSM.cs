/*
 * Ship AI for friendly ships, using only the shared base behaviour.
 */
using UnityEngine;

namespace DRADELOR.Battle.AI.Ship
{
	public class FriendBattleShipAIFSM : AbstractBattleShipAIFSM
	{
		public FriendBattleShipAIFSM(BattleShip ship)
			: base(ship)
		{
		}
	}
}

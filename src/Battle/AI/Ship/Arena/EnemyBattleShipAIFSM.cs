/*
 * Ship AI for arena enemies, using only the shared base behaviour.
 */
using UnityEngine;
using DRADELOR.Master;
using UniRx;

namespace DRADELOR.Battle.AI.Ship.Arena
{
	public class EnemyBattleShipAIFSM : AbstractBattleShipAIFSM
	{
		public EnemyBattleShipAIFSM(BattleShip ship)
			: base(ship)
		{
		}
	}
}

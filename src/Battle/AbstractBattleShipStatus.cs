using DRADELOR.Model;

namespace DRADELOR.Battle
{
    /// <summary>The battle status of a ship; its model is the Ship.</summary>
    public abstract class AbstractBattleShipStatus : AbstractBattleCharacterStatus
    {
        protected AbstractBattleShipStatus(Ship status, bool isFriend)
            : base(status, isFriend)
        {
        }

        public new Ship Status
        {
            get { return (Ship)base.Status; }
        }
    }
}

using UnityEngine;

namespace DRADELOR.Battle
{
    /// <summary>Where ships sail in: from off the field to their side's post behind their units.</summary>
    public class StageManager
    {
        public static StageManager Instance { get; } = new StageManager();

        public Vector3 GetBattleShipEnterBeginPosition(int wave, bool friend)
        {
            return new Vector3(friend ? -14f : 14f, 0f, 1f);
        }

        public Vector3 GetBattleShipEnterEndPosition(int wave, bool friend)
        {
            return new Vector3(friend ? -7f : 7f, 0f, 1f);
        }
    }
}

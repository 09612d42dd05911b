using UnityEngine;

namespace DRADELOR.Battle
{
    /// <summary>
    /// 全局配置，在开发中临时调整参数用
    /// </summary>
    public class BattleConstants
    {
        /// <summary>
        /// 出场速度
        /// </summary>
        public static float WaveEnterSpeed = 4f;

        /// <summary>
        /// 游标轨道移动速度
        /// </summary>
        public static float VernierSpeed = 4f;

        /// <summary>
        /// 游标轨道间移动速度
        /// </summary>
        public static float DefaultSpeed = 2f;

        /// <summary>
        /// 击退移动速度
        /// </summary>
        public static float KnockBackSpeed = 6f;

        /// <summary>
        /// The trailing comments give each colour as RGBA hex; 0.7529412 is 192/255, which is C0.
        /// </summary>
        public static readonly Color FriendColor = new Color(0f, 0.7529412f, 1f); //#00C0FFFF
        public static readonly Color EnemyColor = new Color(1f, 0f, 0f); //#FF0000FF
        /// <summary>
        /// 0.7058824 is 180/255, which is B4.
        /// </summary>
        public static readonly Color SpecialSkillColor = new Color(1f, 0.7058824f, 0f); //#FFB400FF
    }
}

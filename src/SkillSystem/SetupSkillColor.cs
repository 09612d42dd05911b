using DRADELOR.Battle;
using UnityEngine;

namespace DRADELOR.SkillSystem
{
    /// <summary>Tints the widgets of an effect: special skills in gold, others in their side's colour.</summary>
    public class SetupSkillColor : MonoBehaviour
    {
        public void ChangeColor(Skill skill)
        {
            var special = skill.Model != null && skill.Model.SpecialType == SkillSpecialType.SpecialSkill;
            var color = special ? BattleConstants.SpecialSkillColor
                : skill.User == null || skill.User.IsFriend ? BattleConstants.FriendColor : BattleConstants.EnemyColor;
            foreach (var widget in GetComponents<UIWidget>()) widget.color = color;
        }
    }
}

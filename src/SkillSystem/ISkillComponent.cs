/*
 * Lifecycle hooks for a skill component, plus a check that returns a string about the component
 * count.
 */
using UnityEngine;

namespace DRADELOR.SkillSystem {
    public interface ISkillComponent {
        void OnSkillInit( Skill skill );	// スキルのインスタンスが生成された場合
        void OnSkillBegin();              // スキルが発動された場合
        void OnSkillEnd();                // スキルが終了し、破棄される場合
        string CheckSkillComponent(); // コンポーネント数チェック
    }
}

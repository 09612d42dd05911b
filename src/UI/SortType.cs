/*
 * Sort keys starting at None as 0, including level, rarity, stats and a skill union base.
 */
using UnityEngine;

namespace DRADELOR.UI {
    //並び順を数値化します
    public enum SortType {
        None = 0,
        Obtain,
        Lv,
        Rarity,
        Hp,
        Power,
        Grade,
        Atk,
        Def,
        SkillUnionBase,
    }
}

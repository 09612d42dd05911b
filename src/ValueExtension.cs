/*
 * Maps a Value member to the matching field of a CharacterSkill. For example, Value.value_3
 * returns skill.Value3, and any member outside value_1 to value_7 yields 0.
 */
using DRADELOR.Model;
using DRADELOR.SkillSystem;

namespace DRADELOR {
  public static class ValueExtension {
    public static int GetValueFrom(this Value value, CharacterSkill skill) {
      switch(value) {
        case Value.value_1: return skill.Value1;
        case Value.value_2: return skill.Value2;
        case Value.value_3: return skill.Value3;
        case Value.value_4: return skill.Value4;
        case Value.value_5: return skill.Value5;
        case Value.value_6: return skill.Value6;
        case Value.value_7: return skill.Value7;
        default:            return 0;
      }
    }
  }
}

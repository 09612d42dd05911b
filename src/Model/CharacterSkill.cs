using DRADELOR.SkillSystem;
using UniRx;

namespace DRADELOR.Model
{
    /// <summary>
    /// A skill a unit or ship has, at its current level, with the seven values the skill's parts
    /// read (SkillSystem.Value selects one).
    /// </summary>
    public class CharacterSkill
    {
        public CharacterSkill(int skillId, SkillSpecialType specialType, int lv, int[] values)
        {
            SkillID = skillId;
            SpecialType = specialType;
            Lv = new ReactiveProperty<int>(lv);
            Value1 = values[0];
            Value2 = values[1];
            Value3 = values[2];
            Value4 = values[3];
            Value5 = values[4];
            Value6 = values[5];
            Value7 = values[6];
        }

        public int SkillID { get; private set; }
        public SkillSpecialType SpecialType { get; private set; }
        public IReadOnlyReactiveProperty<int> Lv { get; private set; }
        public int Value1 { get; private set; }
        public int Value2 { get; private set; }
        public int Value3 { get; private set; }
        public int Value4 { get; private set; }
        public int Value5 { get; private set; }
        public int Value6 { get; private set; }
        public int Value7 { get; private set; }
    }
}

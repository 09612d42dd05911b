namespace DRADELOR.SkillSystem {
    /// <summary>Normal attack skill or special skill; the numbers are the master data's special_type.</summary>
    public enum SkillSpecialType {
        Normal       = 0,
        SpecialSkill = 1,
    }
}

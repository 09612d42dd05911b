/*
 * A passive-skill effect: its type and four generic integer values.
 */
namespace DRADELOR.Model {
    public interface IPassiveSkillEffect {
        PassiveSkillEffectType   EffectType { get; }
        int             Value1 { get; }
        int             Value2 { get; }
        int             Value3 { get; }
        int             Value4 { get; }
    }

}

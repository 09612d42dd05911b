/*
 * Reports whether an implementer's special skill may be used automatically.
 */
namespace DRADELOR.Battle {

    public interface IAutomaticSpecialSkillUsable {
        bool AutomaticSpecialSkillUsable { get; }
    }

}

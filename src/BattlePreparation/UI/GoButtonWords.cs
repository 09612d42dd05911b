/*
 * Selects which word label a go button shows, numbered 0 to 2.
 */
namespace DRADELOR.BattlePreparation.UI {

    public enum GoButtonWords {
        WordGo       = 0,
        WordDecide   = 1,
        WordGoButtle = 2,
    }

}

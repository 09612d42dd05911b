/*
 * A story mission area that shows a master Series.
 */
namespace DRADELOR.StoryMission {

    public interface IDescriptionArea {
        void Show( DRADELOR.Master.Series series );
    }

}

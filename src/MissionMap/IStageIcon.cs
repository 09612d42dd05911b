/*
 * A mission-map stage icon that Init sets up from a status, a quest and an optional release
 * handler; it can reset, take LINE friend icons and report friend-icon clicks.
 */
using System;
using DRADELOR.Master;
using UnityEngine;
using UniRx;

namespace DRADELOR.MissionMap{

    public interface IStageIcon{
        Transform           transform     { get; }
        IObservable<Unit>   OnFriendIconIsClicked { get; }
        void                Init( STAGE_STATUS status, Quest quest, ReleaseEffectHandler handler=null );
		void				ResetInitialStatus();
        void                AddLineFriendIcon( DRADELOR.DTO.line_friend_progress_list friend );
    }

}

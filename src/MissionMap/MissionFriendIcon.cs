/*
 * Serializable holder for a stage's friend and player icon objects, driven by the stage icon that
 * owns it. addFriend fills the single friend slot from a progress record and sets IsInitialized,
 * which the owner checks to show the overlap marker for any further friends instead.
 * ShowPlayerIcon draws the logged-in profile's picture.
 */
using System;
using UnityEngine;
using DRADELOR.UI;
using DRADELOR.Model;
using DRADELOR.DTO;
using SydaBex.Line;
using UniRx;

namespace DRADELOR.MissionMap
{
    [Serializable]
    public class MissionFriendIcon
    {
        [SerializeField]
        GameObject FriendParent;
        [SerializeField]
        FriendIcon friendIcon;
        [SerializeField]
        UIButton friendButton;
        [SerializeField]
        GameObject OverlapFriendIcons;

        [SerializeField]
        FriendIcon playerIcon;
        [SerializeField]
        GameObject PlayerParent;

        public IObservable<UniRx.Unit> OnFriendIconIsClicked { get { return friendButton.OnClickAsObservable(); } }
        public bool IsInitialized { get; private set; }

        /// <summary>
        /// Turns off only the two parent objects; IsInitialized and the overlap marker keep their
        /// state.
        /// </summary>
        public void Hide()
        {
            PlayerParent.SetActive(false);
            FriendParent.SetActive(false);
        }

        public void ShowPlayerIcon()
        {
            PlayerParent.SetActive(true);
            playerIcon.SetImage(APIManager.Instance.Profile.mid, APIManager.Instance.Profile.pictureUrl);
        }

        public void addFriend(line_friend_progress_list progress)
        {
            FriendParent.SetActive(true);
            friendIcon.SetImage(progress.user_id.ToString(), progress.image_url);

            IsInitialized = true;
        }

        public void ShowOverlapFriendIcon()
        {
            OverlapFriendIcons.SetActive(true);
        }
    }
}

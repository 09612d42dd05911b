/*
 * Stage marker on the mission map, whose look Init sets from a STAGE_STATUS and the quest record.
 * Init loads the boss picture and the unlock gate message only while the local user has not
 * cleared the quest. The RELEASE state runs a timed coroutine that reports its start and end to a
 * ReleaseEffectHandler. ResetInitialStatus returns the icon to a blank state so it can be reused,
 * and friend entries are added later through AddLineFriendIcon.
 */
using System;
using UnityEngine;
using DRADELOR.Master;
using UniRx;
using System.Collections;
using System.Linq;
using DRADELOR.DTO;
using SydaBex.Line;

namespace DRADELOR.MissionMap
{
    public class OneTimeStageIcon : MonoBehaviour, IStageIcon
    {
        [SerializeField]
        private Animator animator;

        [SerializeField]
        private UISprite grayImage;
        [SerializeField]
        private UISprite clearedImage;
        [SerializeField]
        private UISprite latestImage;

        [SerializeField]
        private MissionFriendIcon friendIcons;

        [SerializeField]
        private UILabel StageIndexLabel;
        [SerializeField]
        private GameObject NewIcon;

        [SerializeField]
        private UITexture boss;

        [SerializeField]
        private GameObject unlockObject;

        [SerializeField]
        private UILabel unlockMessage;

        [SerializeField]
        private GameObject[] defaultDeactiveObjects;

        /// <summary>
        /// Never null after Init, because a NullReleaseEffectHandler is put in when none is passed;
        /// WaitingReleaseEffect calls it without checks.
        /// </summary>
        ReleaseEffectHandler handler;

        public IObservable<Unit> OnFriendIconIsClicked { get { return friendIcons.OnFriendIconIsClicked; } }

        Transform IStageIcon.transform { get { return base.transform; } }

        public void UnlockAnimation()
        {
            animator.SetBool("Release",true);    
        }

        public void AddLineFriendIcon(line_friend_progress_list friend)
        {
            // The first friend fills the single icon slot, and every later one only turns on the
            // overlap marker, so the first friend stays visible.
            if(!friendIcons.IsInitialized) {
                friendIcons.addFriend(friend);
            }else{
                friendIcons.ShowOverlapFriendIcon();
            }
        }

        public void Init(STAGE_STATUS status, Quest quest, ReleaseEffectHandler handler = null)
        {
            StageIndexLabel.text = quest.order.ToString();

            if (handler == null)
            {
                handler = new NullReleaseEffectHandler();
            }
            this.handler = handler;

            //　Bossの有無と、Assetbundleのロードが必要かどうかをチェック
			var userQuest = DRADELOR.Model.LocalUser.Instance.UserQuest
				.FirstOrDefault(q => q.QuestID == quest.quest_id);

			// A boss texture is fetched only for an unfinished quest, meaning no user record or
			// ClearFlag 0; otherwise boss.mainTexture is left untouched.
			if (quest.hasBoss) {
				// ボスをロードする
				if (userQuest == null || userQuest.ClearFlag == 0) {
					using (new Util.Stopwatch("OneTimeStage#LoadBossTexture")){
						// AddTo ties the subscription to this component, so a load that finishes
						// after it is destroyed is dropped.
						Assets.LoadFromAssetBundleAsync<Texture> (Path.ToMissionBossImage (quest.boss_resource_type, quest.boss_resource_id), this, useAssetBundleCache: true)
							.Subscribe (tex => boss.mainTexture = tex)
							.AddTo (this);
					}
				}
			}

			//　クエスト開放にゲート条件があるなら表示する
			if (userQuest == null || (userQuest != null && userQuest.ClearFlag == 0)) {
				// Constants.Unlocks pairs an unlock type (Item1) with a quest id (Item2). With no
				// match, FirstOrDefault yields the enum's zero value.
				var unlock = Constants.Unlocks.Where (t => t.Item2 == quest.quest_id)
				.Select (t => (UnlockType)t.Item1)
				.FirstOrDefault ();
				if (unlock != UnlockType.NONE) {
                    
					// Guest logins skip the leader-rental gate message.
					if (unlock == UnlockType.BATTLE_LEADER_RENTAL && SydaBex.Line.APIManager.Instance.LoginType == SydaBex.Line.LoginType.GUEST) {
                        //Nothing
					} else {
						unlockMessage.text = unlock.UnlockMessage ();
						unlockObject.SetActive (true);
					}
				}
			}

			switch (status) {
				case STAGE_STATUS.NO_ACCESS:
					grayImage.gameObject.SetActive (false);
					clearedImage.gameObject.SetActive (true);
					latestImage.gameObject.SetActive (false);
					animator.SetBool ("Cleared", true);
					NewIcon.SetActive (false);
					break;
				case STAGE_STATUS.LOCKED:
					grayImage.gameObject.SetActive (true);
					clearedImage.gameObject.SetActive (false);
					latestImage.gameObject.SetActive (false);
					NewIcon.SetActive (false);
					break;
				case STAGE_STATUS.LATEST:
					ShowPlayerIcon ();
					grayImage.gameObject.SetActive (false);
					clearedImage.gameObject.SetActive (false);
					latestImage.gameObject.SetActive (true);

					// NEW shows on the latest stage until a user record with ClearFlag 1 exists
					// for this quest.
					if (!DRADELOR.Model.LocalUser.Instance.UserQuest.Any (q => quest.quest_id == q.QuestID && q.ClearFlag == 1)) {
						NewIcon.SetActive (true);
					} else {
						NewIcon.SetActive (false);
					}
					animator.SetBool ("Loop", true);
					break;
				case STAGE_STATUS.RELEASE:
					// RELEASE sets no images here; the coroutine flips the Release animator flag
					// later.
					StartCoroutine ("WaitingReleaseEffect");
					ShowPlayerIcon ();
					NewIcon.SetActive (true);
					break;
			}
		}

        void ShowPlayerIcon()
        {
            if(APIManager.Instance.LoginType == SydaBex.Line.LoginType.LINE){
                friendIcons.ShowPlayerIcon();
            }
        }

        /// <summary>
        /// The handler hears of the start at once, the Release flag is set 1.2 s later, and
        /// AnimationFinished follows after another 2.5 s, 3.7 s in scaled time.
        /// </summary>
        IEnumerator WaitingReleaseEffect()
        {
            handler.AnimationStarted();

            yield return new WaitForSeconds(1.2f);
            animator.SetBool("Release", true);

            yield return new WaitForSeconds(2.5f);

            handler.AnimationFinished();
        }

        /// <summary> 
        /// 初期状態にリセットする 
        /// </summary>
        public void ResetInitialStatus()
        {
            foreach (var obj in defaultDeactiveObjects)
            {
                var particle = obj.GetComponent<ParticleSystem>();
                if (particle != null) particle.Stop();
                obj.SetActive(false);
            }

            NewIcon.SetActive(false);
            unlockObject.SetActive(false);
            friendIcons.Hide();

            // Clearing the texture keeps a reused icon from showing an earlier boss, since Init
            // only sets it for uncleared boss quests.
            boss.mainTexture = null;
        }

    }

}

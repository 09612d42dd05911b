/*
 * Draws one stage icon on the mission map from a quest record and a stage status. Init fills
 * labels, textures, environment art, the unlock hint, the loop animation and the new marker,
 * loading textures asynchronously with subscriptions tied to this component's life. For the quest
 * being released, it runs a timed release animation that reports start and finish to the handler,
 * then asks the map manager to refresh its arrow. ResetInitialStatus clears this state so the icon
 * can be filled again.
 */
using System;
using System.Collections;
using System.Linq;
using DRADELOR.DTO;
using DRADELOR.Model;
using DRADELOR.Reward;
using DRADELOR.UI;
using SydaBex.Line;
using UniRx;
using UnityEngine;

namespace DRADELOR.MissionMap
{
	using AssetBundlesEx;
	using Quest = Master.Quest;

	public class RoundStageIcon : MonoBehaviour, IStageIcon
	{
		[SerializeField]
		private MissionFriendIcon friendIcons;

		[SerializeField]
		private Animator animator;

		[SerializeField]
		private RewardFeedbackStarContainer rewardFeedback;

		[SerializeField]
		private UITexture StageObjectNormalTexture;

		[SerializeField]
		private UITexture StageObjectGrayTexture;

		[SerializeField]
		private UILabel StageIndexLabel;

		[SerializeField]
		private UITexture BossTexture;

		[SerializeField]
		private GameObject NewIcon;

		[SerializeField]
		private GameObject unlockObject;

		[SerializeField]
		private UILabel unlockMessage;
        
		[SerializeField]
		private GameObject[] defaultDeactiveParticles;

		[SerializeField]
		private Environment environmentIcon;

		private ReleaseEffectHandler handler;

		public IObservable<UniRx.Unit> OnFriendIconIsClicked
		{
			get
			{
				return friendIcons.OnFriendIconIsClicked;
			}
		}

		
		/// <summary>
		/// The first friend is added while the friend icons are not initialized; after that, each
		/// further friend only shows the overlap marker.
		/// </summary>
		public void AddLineFriendIcon(line_friend_progress_list friend)
		{
			if (!friendIcons.IsInitialized)
			{
				friendIcons.addFriend(friend);
			}
			else
			{
				friendIcons.ShowOverlapFriendIcon();
			}
		}
		
		public void Init(STAGE_STATUS status, Quest quest, ReleaseEffectHandler handler = null)
		{
			var isCanAccess = quest.CanAccess;
			// A null handler is swapped for the do-nothing one, so the release coroutine can call
			// it without checks.
			if (handler == null)
			{
				handler = new NullReleaseEffectHandler();
			}
			this.handler = handler;
			if (quest.hasBoss)
			{
				Assets.LoadFromAssetBundleAsync<Texture>(Path.ToMissionBossImage(quest.boss_resource_type, quest.boss_resource_id), this)
				      .Subscribe(tex => {
					BossTexture.mainTexture = tex;
				}).AddTo(this);
			}

			if (isCanAccess)
			{
				environmentIcon.Show();
			}
			else
			{
				environmentIcon.Hide();
			}
			environmentIcon.Init(StageTypeExtension.GetStageEnvironmentType(quest.stage_type));
			StageIndexLabel.text = quest.order.ToString();
			rewardFeedback.Init(quest);
			
			// Unlockショートカット処理 
			// クリアフラグが立つまで居残り続ける
			Model.Quest q = LocalUser.Instance.UserQuest.FirstOrDefault(t => t.QuestID == quest.quest_id);
			// A missing user record counts as not cleared.
			if (q == null || (q != null && q.ClearFlag == 0))
			{
				// Takes the first unlock pair whose second item is this quest id and casts its
				// first item; with no match, FirstOrDefault yields the enum's default value.
				UnlockType unlockType = Constants.Unlocks.Where(t => t.Item2 == quest.quest_id)
					.Select(t => (UnlockType)t.Item1)
					.FirstOrDefault();
				if (unlockType != UnlockType.NONE)
				{
					// 協力者レンタル利用は敷居が高いので非表示
					if (unlockType != UnlockType.BATTLE_LEADER_RENTAL || APIManager.Instance.LoginType != LoginType.GUEST)
					{
						unlockMessage.text = unlockType.UnlockMessage();
						unlockObject.SetActive(true);	
					}
				}
			}
			
			// Waits one frame before loading; the same texture goes to both the normal and the
			// gray object.
			Observable.TimerFrame(1)
				.SelectMany(_ => Assets.LoadFromAssetBundleAsync<Texture>(Path.ToMissionMapStageObjectTexture(quest.background_id), this))
				.Subscribe(tex => {
					StageObjectNormalTexture.mainTexture = tex;
		        	StageObjectGrayTexture.mainTexture = tex;
				})
				.AddTo(this);
			
			if (isCanAccess)
			{
				// The quest being released is skipped here, since its release coroutine drives the
				// animator.
				if (!MissionMapManager.ReleaseQuestId.HasValue || MissionMapManager.ReleaseQuestId.Value != quest.quest_id)
				{
					animator.SetBool("Loop", true);
				}
			}
			
			if (status == STAGE_STATUS.LATEST || status == STAGE_STATUS.RELEASE)
			{
				if (SydaBex.Line.APIManager.Instance.LoginType == LoginType.LINE)
				{
					friendIcons.ShowPlayerIcon();
				} 	
			}

			if (MissionMapManager.ReleaseQuestId.HasValue && MissionMapManager.ReleaseQuestId.Value == quest.quest_id)
			{
				StartCoroutine(ShowReleaseEffect(quest.quest_id));
			}

			// New means accessible and with no user record whose clear flag is 1.
			bool isNewQuest = LocalUser.Instance.UserQuest.Any(
				uq => 
					uq.QuestID == quest.quest_id 
					&& uq.ClearFlag == 1) == false && quest.CanAccess;                             
			NewIcon.SetActive(isNewQuest);
		}
		
		
		public void ResetInitialStatus()
		{
			// ここまでのステージが置き換わる前のステージのパーティクルぽい
			foreach (var o in defaultDeactiveParticles)
			{
				var p = o.GetComponent<ParticleSystem>();
				if (p != null)
				{
					p.Stop();
				}
				o.SetActive(false);
			}
            
			animator.enabled = false;
			friendIcons.Hide();
			unlockObject.SetActive(false);
            
			// Textures are cleared so a reused icon shows nothing until its next loads finish.
			StageObjectGrayTexture.mainTexture = null;
			StageObjectNormalTexture.mainTexture = null;
			BossTexture.mainTexture = null;
			animator.enabled = true;
			NewIcon.SetActive(false);
		}
		
		private IEnumerator ShowReleaseEffect(int quest_id)
		{
			handler.AnimationStarted();
			var master = Quest.Get(quest_id);
			// Every stage but the first waits one second before the release animation starts.
			if (master.order != 1)
			{
				yield return new WaitForSeconds(1f); // 道が伸びる前に遅延
			}
			animator.SetBool("Loop", false);
			animator.SetBool("Release", true);
			yield return new WaitForSeconds(2.5f);
			// The handler is told the effect ended after 2.5 seconds in the Release state; then
			// the map manager, found by object name, refreshes its arrow if it exists.
			handler.AnimationFinished();

			var objMapManager = GameObject.Find("MissionMapManager");
			if (objMapManager != null)
			{
				var map = objMapManager.GetComponent<MissionMapManager>();
				map.RefreshNewStateArrow();
			}
		}

		UnityEngine.Transform IStageIcon.transform
		{
			get
			{
				return this.transform;
			}
		}
	}
}

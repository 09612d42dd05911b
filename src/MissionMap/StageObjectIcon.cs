/*
 * Turns a quest into a stage status relative to the last cleared normal quest. It then
 * instantiates the matching stage-icon prefab as a child, initializes it with that status and the
 * release handler, and opens the friend popup when the icon's friend icon is clicked. Friends
 * added later go straight to that icon, so Init must run first.
 */
using UnityEngine;
using Quest = DRADELOR.Master.Quest;
using DRADELOR.StoryMission;
using DRADELOR.UI;
using UniRx;
using DRADELOR.Model;
using System;
using DRADELOR.DTO;
using DRADELOR.Reward;
using AssetBundlesEx;
using SydaBex.Line;

namespace DRADELOR.MissionMap
{
    public class StageObjectIcon : MonoBehaviour
    {
		private IStageIcon stageIcon;
        private Quest quest;
        
        public void Init(Quest _quest, ReleaseEffectHandler handler)
        {
            this.quest = _quest;
			//--------------------------------------
			//ステージアイコン用ステータスの決定
			//--------------------------------------
			//最新ステージの順番(1周目ならマスタ上は0)
			var latestStageOrder = 0;
			// With no cleared quest, the latest order stays 0, so order 1 counts as the next
			// stage.
			var lastCleared = DRADELOR.Master.NormalQuestRepository.GetLastCleared();
			if (lastCleared != null)
			{
				latestStageOrder = lastCleared.order;
			}

            //現状はここでしかステージアイコンのステータスを使用していないが
            //一応、いくつかのステータスをデフォルト時に用意しておく
			var status = STAGE_STATUS.LATEST;

            //最新ステージの少し後ろを最新ステージ扱いにすると
            //途中で挿入されたステージのお知らせが表示されないため、例外として処理します
			if (latestStageOrder == 0 && quest.order == 1)
			{
			    //初回起動の場合はlatestStageOrderが0になる。そのため、orderが最初のクエストならステータスを1に変更します。
			    status = STAGE_STATUS.LATEST;
            }
			else if (quest.order == latestStageOrder + 1) //最新のクエスト
			{
			    // Example with last cleared order 3: order 4 is LATEST, order 2 is NO_ACCESS and
			    // order 6 is LOCKED.
			    status = STAGE_STATUS.LATEST;
			}
			else if (latestStageOrder + 1 > quest.order)
			{
				//すでに通過したクエスト
				status = STAGE_STATUS.NO_ACCESS;
            }
			else if (latestStageOrder + 1 < quest.order)
			{
				//未通過のクエスト
				status = STAGE_STATUS.LOCKED;
			}
            
            //1周目と2周目以降でStageObjectIconのプレハブが分かれており、
            //それぞれのプレハブをロードしてインスタンス化する
			GameObject prefab = null;
            // One-time quests use the mini prefab and become RELEASE when they are the quest being
            // released; all others use the big prefab.
            if(quest.one_time_flag)
            {
                //「最初にやるステージ」だった場合は特別仕様でリリースさせるかどうか決める
                if (MissionMapManager.ReleaseQuestId.HasValue && MissionMapManager.ReleaseQuestId.Value == quest.quest_id)
	            {
		            status = STAGE_STATUS.RELEASE;
	            }
                    prefab = Assets.Load<GameObject>("Prefabs/UI/MissionMap/StageIconMini");
            }
            else
            {
                    prefab = Assets.Load<GameObject>("Prefabs/UI/MissionMap/StageIconBig");

            }
			var go = GameObject.Instantiate(prefab);
			stageIcon = go.GetComponent<IStageIcon>();
			// Passing false keeps the icon's local transform under this object instead of its
			// world position.
			stageIcon.transform.SetParent(transform, false);

			stageIcon.Init(status, quest, handler);

			stageIcon.OnFriendIconIsClicked
				.Subscribe(_ =>
				{
			        var popup = MissionPopupLocator.instance.Get<MissionFriendPopup>();
			        popup.SetQuestInfo(quest.quest_id, quest.area_no);
			        UIPopup.Push(popup);
			    })
				.AddTo(this);
		}

		
		
		public void AddLineFriend(line_friend_progress_list friend)
		{
				if (quest.one_time_flag)
				{
					stageIcon.AddLineFriendIcon(friend);
				}
				else
				{
					stageIcon.AddLineFriendIcon(friend);
				}
				
		}
    }

}

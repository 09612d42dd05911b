/*
 * Shows one story stage as a card: a scene image loaded asynchronously from an asset bundle, a
 * "new" marker when the local user has no record of the quest, and up to three score icons lit
 * from the recorded score. Create builds a card from a prefab and hands the quest to Init, which
 * draws everything. SwapDifficulty looks up the same series and order at the other difficulty and
 * runs Init again, but refuses a hard-story stage unless the quest shown before the swap has been
 * cleared.
 */
using System;
using System.Linq;
using DRADELOR.Model;
using DRADELOR.Master;
using DRADELOR.UI;
using UniRx;
using UnityEngine;

namespace DRADELOR.StoryMission
{
    public class StageSelectSceneItem : MonoBehaviour
    {
        const string ScoreIcon = "RareIcon";

        public Master.Quest quest { get; private set; }

        [SerializeField] UISprite score1;

        [SerializeField] UISprite score2;

        [SerializeField] UISprite score3;

        [SerializeField] UITexture scene;

        [SerializeField] GameObject newFlg;

        [SerializeField] GameObject loading;

        /// <summary>
        /// Returns true when the card switched to the other difficulty and was redrawn, and false
        /// when it kept its old quest. It reads quest.series_id and quest.order, so Init must
        /// already have set quest.
        /// </summary>
        public bool SwapDifficulty(bool isHard)
        {
            var difficulty = isHard
                ? STORY_DIFFICULTY_FILTER_TYPE.HARD
                : STORY_DIFFICULTY_FILTER_TYPE.NORMAL;

            var prev = quest;
            // quest is replaced before the check and put back on a false return, so the card keeps
            // the stage it shows.
            quest = StoryQuestRepository.Get(quest.series_id, quest.order, difficulty);

            if (quest.quest_mode == QuestMissionMode.HARD_STORY)
            {
                // The gate checks the clear flag of prev, the quest shown before the swap, not of
                // the hard quest itself. A missing user record counts the same as not cleared.
                var prevUserQuest = LocalUser.Instance.UserQuest.FirstOrDefault(q => q.QuestID == prev.quest_id);

                if (prevUserQuest == null || prevUserQuest.ClearFlag == 0)
                {
                    quest = prev;
                    return false;
                }
            }

            Init(quest);
            return true;
        }

        public static StageSelectSceneItem Create(Master.Quest quest)
        {
            var path = "Prefabs/UI/StoryMission/StageScene";
            var go = Instantiate(Assets.Load<GameObject>(path));
            var item = go.GetComponent<StageSelectSceneItem>();
            item.Init(quest);
            return item;
        }

        public void Init(Master.Quest quest)
        {
            // The loading indicator is shown and the old texture cleared first, so a card redrawn
            // by SwapDifficulty shows no stale image while the new one loads.
            loading.SetActive(true);
            scene.mainTexture = null;

            this.quest = quest;
            var path = Path.ToStoryMissionSceneTexture(quest.series_id, quest.order, quest.quest_mode == QuestMissionMode.NORMAL_STORY);
            // AddTo ties the subscription to this component, so a destroyed card no longer
            // receives the texture.
            Assets.LoadFromAssetBundleAsync<Texture>(path, this, true, true, AssetBundlesEx.AssetBundleManagerEx.LoadPriority.Normal)
                .Subscribe(tex =>
                {
                    scene.mainTexture = tex;
                    loading.SetActive(false);
                })
                .AddTo(this);

            var userQuest = LocalUser.Instance.UserQuest.FirstOrDefault(q => q.QuestID == quest.quest_id);
            // The marker shows only when the user has no quest record at all with this quest_id.
            newFlg.SetActive(userQuest == null);
            // The score lights that many icons: for example, Score 2 turns on score1 and score2
            // and hides score3. A score of 0, or no record, hides all three.
            if (userQuest != null && userQuest.Score != 0)
            {
                if (userQuest.Score == 1)
                {
                    score1.gameObject.SetActive(true);
                    score2.gameObject.SetActive(false);
                    score3.gameObject.SetActive(false);
                }
                else if (userQuest.Score == 2)
                {
                    score1.gameObject.SetActive(true);
                    score2.gameObject.SetActive(true);
                    score3.gameObject.SetActive(false);
                }

                if (userQuest.Score == 3)
                {
                    score1.gameObject.SetActive(true);
                    score2.gameObject.SetActive(true);
                    score3.gameObject.SetActive(true);
                }
            }
            else
            {
                score1.gameObject.SetActive(false);
                score2.gameObject.SetActive(false);
                score3.gameObject.SetActive(false);
            }
        }
    }
}

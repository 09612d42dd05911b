using System;
using System.Collections.Generic;
using UnityEngine;
using SceneLoader = UnityEngine.SceneManagement.SceneManager;

namespace DRADELOR {
    /// <summary>
    /// Moves between scenes. A change is carried out at the start of the next frame, as the engine
    /// loads scenes; the scene left is kept in TransitionHistoryManager for the way back. What a
    /// scene is opened with (shop type, gacha tab, event, unit) is set here before it loads.
    /// </summary>
    public class LevelManager {
        public static LevelManager Instance { get; } = new LevelManager();

        /// <summary>The class on each scene's root object; scenes missing here load blank.</summary>
        static readonly Dictionary<Scene, Type> sceneClasses = new Dictionary<Scene, Type> {
            { Scene.Title, typeof(Title.TitleManager) },
            { Scene.MyPage, typeof(MyPage.MyPageManager) },
            { Scene.Shop, typeof(Shop.ShopManager) },
            { Scene.Gacha, typeof(Gacha.GachaManager) },
            { Scene.GachaResult, typeof(GachaResult.GachaResultManager) },
            { Scene.UnitGachaEffect, typeof(GachaEffects.Unit.UnitGachaEffectSceneManager) },
            { Scene.NormalGachaEffect, typeof(GachaEffects.Normal.NormalGachaEffectSceneManager) },
            { Scene.FriendTop, typeof(Friend.FriendTopManager) },
            { Scene.Battle, typeof(Battle.BattleManager) },
            { Scene.MissionMap, typeof(MissionMap.MissionMapManager) },
            { Scene.StoryMission, typeof(StoryMission.StoryMissionManager) },
            { Scene.EventQuest, typeof(EventQuest.EventQuestManager) },
            { Scene.Arena, typeof(Arena.ArenaManager) },
            { Scene.UnitTraining, typeof(UnitTraining.UnitTrainingManager) },
        };

        [RuntimeInitializeOnLoadMethod]
        static void RegisterScenes() {
            foreach (var pair in sceneClasses) SceneLoader.SceneClasses[pair.Key.ToString()] = pair.Value;
        }

        string nextScene;

        /// <summary>The tab the gacha scene opens on, and whether it is the secondary event's.</summary>
        public Gacha.UIGachaType GachaType { get; private set; } = Gacha.UIGachaType.NONE;
        public bool IsSecondaryEvent { get; private set; }
        /// <summary>The event the event quest scene opens.</summary>
        public int EventID { get; private set; }
        /// <summary>The quest the battle scene plays.</summary>
        public int QuestID { get; private set; }
        /// <summary>The unit (MS id) the unit training scene opens.</summary>
        public int MSID { get; private set; }

        /// <summary>Whether a scene change waits for the next frame.</summary>
        public bool IsChanging { get { return nextScene != null; } }

        public void ChangeScene(Scene scene) {
            Scene current;
            if (scene == Scene.Title || scene == Scene.MyPage) TransitionHistoryManager.Instance.Clear();
            else if (Enum.TryParse(SceneLoader.GetActiveScene().name, out current) && current != scene) TransitionHistoryManager.Instance.Push(current);
            Load(scene);
        }

        void Load(Scene scene) {
            Debug.Log("LevelManager: to " + scene);
            if (nextScene == null) EngineLoop.Post(() => {
                var name = nextScene;
                nextScene = null;
                SceneLoader.LoadScene(name);
            });
            nextScene = scene.ToString();
        }

        /// <summary>Goes count scenes back through the history, or to defaultScene when it is shorter.</summary>
        public void BackToPreviousSceneOrDefault(Scene defaultScene, int count = 1) {
            Scene previous;
            Load(TransitionHistoryManager.Instance.TryPop(count, out previous) ? previous : defaultScene);
        }

        public void ChangeToMyPage() {
            ChangeScene(Scene.MyPage);
        }

        public void ChangeToShop(ShopType shopType) {
            Shop.ShopPresenter.shopType = shopType;
            ChangeScene(Scene.Shop);
        }

        public void ChangeToGachaWithDefault(Gacha.UIGachaType gachaType, bool isSecondaryEvent) {
            GachaType = gachaType;
            IsSecondaryEvent = isSecondaryEvent;
            ChangeScene(Scene.Gacha);
        }

        public void ChangeToGachaResult(DTO.Gacha_Execute result, Gacha.UIGachaType gachaType, bool isSecondaryEvent) {
            GachaResult.GachaResultManager.gacha_result = result.gacha_result ?? new DTO.gacha_result[0];
            GachaResult.GachaResultManager.gacha_bounus = result.gacha_bounus ?? new Model.ResourcePair[0];
            GachaResult.GachaResultManager.effect_id = result.effect_id;
            GachaResult.GachaResultManager.gachaType = gachaType;
            GachaResult.GachaResultManager.isSecondaryEvent = isSecondaryEvent;
            ChangeScene(Scene.GachaResult);
        }

        /// <summary>A unit draw's effect; it ends at the result list or at the gacha tab it came from.</summary>
        public void ChangeToUnitGachaEffect(DTO.Gacha_Execute result, Gacha.UIGachaType gachaType, bool isSecondaryEvent) {
            GachaEffects.Unit.UnitGachaEffectSceneManager.gachaResult = result;
            GachaEffects.Unit.UnitGachaEffectSceneManager.selectedGachaType = gachaType;
            GachaEffects.Unit.UnitGachaEffectSceneManager.isSecondaryEvent = isSecondaryEvent;
            ChangeScene(Scene.UnitGachaEffect);
        }

        public void ChangeToNormalGachaEffect(DTO.Gacha_Execute result) {
            GachaEffects.Normal.NormalGachaEffectSceneManager.gachaResult = result;
            ChangeScene(Scene.NormalGachaEffect);
        }

        public void ChangeToUnitTrainingWithMSID(int msId) {
            MSID = msId;
            ChangeScene(Scene.UnitTraining);
        }

        /// <summary>The unit effect in unlock mode for that unit; it ends in unit training on it.</summary>
        public void ChangeToUnitUnlockEffect(int msId) {
            GachaEffects.Unit.UnitGachaEffectSceneManager.UnlockUnit = true;
            GachaEffects.Unit.UnitGachaEffectSceneManager.MsId = msId;
            ChangeScene(Scene.UnitGachaEffect);
        }

        public void ChangeToEventQuest(int eventId) {
            EventID = eventId;
            ChangeScene(Scene.EventQuest);
        }

        public void ChangeToBattle(int questId) {
            QuestID = questId;
            ChangeScene(Scene.Battle);
        }

        /// <summary>An arena battle against the rival, with the token of its Arena_BattleStart.</summary>
        public void ChangeToArenaBattle(Model.IArenaRivalInfo rival, string token) {
            Battle.BattleManager.ArenaRival = rival;
            Battle.BattleManager.ArenaToken = token;
            ChangeScene(Scene.Battle);
        }

        public void ChangeToPilotTraining() {
            ChangeScene(Scene.PilotTraining);
        }

        public void ChangeToFriendTop(Model.Friend friend, Friend.Section section) {
            Friend.FriendTopManager.SelectedFriend = friend;
            Friend.FriendTopManager.SetInitialSection(section);
            ChangeScene(Scene.FriendTop);
        }
    }
}

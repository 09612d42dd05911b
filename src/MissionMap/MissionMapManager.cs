using System.Collections.Generic;
using System.Linq;
using DRADELOR.Common;
using DRADELOR.Master;
using DRADELOR.MissionMap.UI;
using DRADELOR.Model;
using Quest = DRADELOR.Master.Quest;
using UniRx;
using UnityEngine;

namespace DRADELOR.MissionMap
{
    /// <summary>
    /// The mission map, on the object named MissionMapManager (the stage icons look it up by that
    /// name): each area's stage slots over its parallax background, areas stacked upward; the arrow
    /// to the latest stage; the daily missions. The latest stage, when it is a one-time stage the
    /// player has not entered yet, plays its release effect. A drag scrolls the map and a pinch zooms
    /// it; either moves the background objects by parallax. A reachable stage starts its battle.
    /// </summary>
    public class MissionMapManager : SceneManager
    {
        const string Dir = "Prefabs/UI/MissionMap/";

        public static int? ReleaseQuestId { get; private set; }

        [SerializeField] UIScrollView map;
        [SerializeField] LatestQuestArrow latestQuestArrow;
        [SerializeField] DailyObjects dailyObjects;
        [SerializeField] UIButton backButton;

        readonly List<WorldIndices> areas = new List<WorldIndices>();
        /// <summary>Each area's background and where it last was in the world.</summary>
        readonly Dictionary<ParallaxStageBackground, Vector3> backgrounds = new Dictionary<ParallaxStageBackground, Vector3>();

        void Awake()
        {
            gameObject.name = "MissionMapManager";
            gameObject.AddComponent<MissionPopupLocator>();
        }

        public override void OnDataLoaded()
        {
            var latest = LatestQuest();
            ReleaseQuestId = latest != null && latest.one_time_flag && !LocalUser.Instance.UserQuest.Any(q => q.QuestID == latest.quest_id)
                ? latest.quest_id : (int?)null;
            foreach (var areaNo in Quest.All.Where(q => q.quest_mode == QuestMissionMode.NORMAL_MISSION).Select(q => q.area_no).Distinct().OrderBy(a => a))
                AddArea(areaNo);
            RefreshNewStateArrow();

            var touch = new EasyTouchRx().AddTo(this);
            touch.OnPinchIn.Where(g => g != null).Subscribe(g => Zoom(-g.deltaPinch)).AddTo(this);
            touch.OnPinchOut.Where(g => g != null).Subscribe(g => Zoom(g.deltaPinch)).AddTo(this);
            backButton.OnClickAsObservable().Subscribe(_ => LevelManager.Instance.ChangeToMyPage()).AddTo(this);

            API.Quest_DailyMissionTop().Subscribe(r => {
                LocalUser.Instance.Update(r.Response.t_user_status);
                dailyObjects.Initialize(new DailyMissionList(r.Response.t_user_daily_mission).AddTo(this));
                dailyObjects.SetOpenCount(r.Response.t_user_status.daily_mission_openable_count);
            }).AddTo(this);
        }

        void AddArea(int areaNo)
        {
            var background = Instantiate(Assets.Load<ParallaxStageBackground>(Dir + "StageBackground"));
            background.gameObject.name = "Background" + areaNo;
            var planets = Enumerable.Range(1, 2).Select(_ => Instantiate(Assets.Load<ParallaxObject>(Dir + "Planet")).transform).ToArray();
            background.Init(areaNo, map.transform, planets, QuestNormalMapObject.GetsByAreaNo(areaNo));
            backgrounds[background] = background.transform.position;

            var indices = WorldQuestIndicesFactory.Instance.GenerateQuestIndicesByWorldNo();
            indices.gameObject.name = "Area" + areaNo;
            indices.Init(areaNo, map.transform);
            indices.transform.localPosition = new Vector3(0, ParallaxStageBackground.BackgroundHeight * (areaNo - 1), 0);
            indices.SelectedIndex.Subscribe(w => LevelManager.Instance.ChangeToBattle(w.Quest.quest_id)).AddTo(this);
            areas.Add(indices);
        }

        /// <summary>The normal mission after the last one cleared (the first one before any clear).</summary>
        static Quest LatestQuest()
        {
            var last = NormalQuestRepository.GetLastCleared();
            var order = last == null ? 1 : last.order + 1;
            return Quest.All.FirstOrDefault(q => q.quest_mode == QuestMissionMode.NORMAL_MISSION && q.order == order);
        }

        /// <summary>Points the arrow at the latest stage.</summary>
        public void RefreshNewStateArrow()
        {
            var latest = LatestQuest();
            var slot = latest == null ? null : areas.Select(a => a.getIndexByQuestId(latest.quest_id)).FirstOrDefault(g => g != null);
            if (slot != null) latestQuestArrow.Init(slot.transform);
        }

        void Zoom(float delta)
        {
            var scale = Mathf.Clamp(map.transform.localScale.x + delta / 100f, 0.5f, 2f);
            map.transform.localScale = new Vector3(scale, scale, 1f);
            Debug.Log("MissionMap: zoom " + scale.ToString("0.00"));
        }

        /// <summary>Where the map's movement (a drag, a zoom) has moved an area's background, its objects move back by a
        /// share of it (ParallaxObject's rate, handed over in the background's own units, so at any zoom), so they seem far away.</summary>
        void LateUpdate()
        {
            foreach (var background in backgrounds.Keys.ToList())
            {
                var moved = background.transform.position - backgrounds[background];
                if (moved == Vector3.zero) continue;
                backgrounds[background] = background.transform.position;
                var scale = background.transform.lossyScale;
                background.animateChildrenObject(new Vector2(-moved.x / scale.x, -moved.y / scale.y));
                Debug.Log($"MissionMap: {background.gameObject.name} moved ({moved.x:0.#}, {moved.y:0.#}), its objects by parallax");
            }
        }
    }
}

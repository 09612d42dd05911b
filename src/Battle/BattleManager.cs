using System;
using System.Collections;
using System.Linq;
using DRADELOR.Battle.AI.Ship;
using DRADELOR.Battle.AI.Unit;
using DRADELOR.Model;
using UniRx;
using UnityEngine;

namespace DRADELOR.Battle
{
    /// <summary>
    /// The battle scene of a quest. Quest_Start gives the waves; the friend deck's units and ship
    /// fight each wave's enemy units and ship: ReadyWave (ships sail in), InBattle until one side
    /// falls or time runs out, ChangeToNextWave, and at the end Win or Lose. Passive skills work
    /// between BeginWave and EndWave of each wave. The result goes to Quest_Clear, then the result
    /// panel's Back button returns to the scene the quest was started from.
    /// An arena battle (ArenaRival set) has one wave, the rival's deck with its ship under the arena
    /// ship AI, stage type Arena; its result goes to Arena_BattleEnd and Back returns to the arena.
    /// </summary>
    public class BattleManager : SceneManager
    {
        public enum BattleState
        {
            Loading,
            ReadyWave,
            InBattle,
            ChangeToNextWave,
            Win,
            Lose,
        }

        const float ReadySeconds = 2f;
        const float ChangeSeconds = 1.5f;

        public static BattleManager Instance { get; private set; }
        /// <summary>The arena scene's rival and Arena_BattleStart token for the next battle; the rival is cleared as it begins.</summary>
        public static IArenaRivalInfo ArenaRival;
        public static string ArenaToken;

        /// <summary>Parts the scene holds; they act when the scene is initialized.</summary>
        [SerializeField] FriendIconPresenter friendIcons;
        [SerializeField] LetterBox letterBox;

        readonly ReactiveProperty<BattleState> currentState = new ReactiveProperty<BattleState>(BattleState.Loading);
        readonly ReactiveProperty<int> currentWave = new ReactiveProperty<int>();
        readonly ReactiveProperty<BattleWave> currentBattleWave = new ReactiveProperty<BattleWave>();
        BattleWave[] waves = new BattleWave[0];
        Transform friends, enemies;
        UILabel info;
        int questId, clearSec, drops;

        public IReadOnlyReactiveProperty<BattleState> CurrentState { get { return currentState; } }
        public IReadOnlyReactiveProperty<int> CurrentWave { get { return currentWave; } }
        public IReadOnlyReactiveProperty<BattleWave> CurrentBattleWave { get { return currentBattleWave; } }
        /// <summary>Attacks wait while the battle is not on (ships sailing in, wave change).</summary>
        public bool IsNeedStayBeforeAttack { get { return currentState.Value != BattleState.InBattle; } }
        public InBattleUnits InBattleFriendUnits { get; private set; }
        public InBattleShip InBattleFriendShip { get; private set; }
        public InBattleUnits InBattleEnemyUnits { get; private set; }
        public InBattleShip InBattleEnemyShip { get; private set; }
        public StageType StageType { get; private set; }
        public int[] BonusSeriesID { get; private set; }

        void Awake()
        {
            Instance = this;
            BonusSeriesID = new int[0];
            info = Label("Info", transform);
            SoundManager.Instance.PlayBGM("2001");
        }

        public override void OnDataLoaded()
        {
            if (ArenaRival != null) { BeginArena(); return; }
            // A refused start ends without a value after its popup: back to the quest's scene (unless going to the title).
            API.Quest_Start(LevelManager.Instance.QuestID, 0).Subscribe(r => Begin(r.Response), () => {
                if (InBattleFriendUnits == null && !LevelManager.Instance.IsChanging) LevelManager.Instance.BackToPreviousSceneOrDefault(Scene.MissionMap);
            }).AddTo(this);
        }

        void Begin(DTO.Quest_Start.Quest_Start start)
        {
            questId = start.quest_id;
            LocalUser.Instance.Update(start.t_user_status);
            var quest = Master.Quest.Get(questId);
            StageType = quest != null ? quest.stage_type : StageType.Ground;
            waves = start.wave_list.Select(wave => new BattleWave(wave)).ToArray();
            Begin();
        }

        void BeginArena()
        {
            StageType = StageType.Arena;
            waves = new[] { new BattleWave(ArenaRival.ReadOnlyDeck) };
            ArenaRival = null;
            Begin();
        }

        void Begin()
        {
            var deck = DeckNo.Deck1.GetDeck();

            friends = Part("Friends");
            enemies = Part("Enemies");
            InBattleFriendShip = new InBattleShip().AddTo(this);
            InBattleEnemyShip = new InBattleShip().AddTo(this);
            InBattleFriendUnits = Units(true, friends);
            InBattleEnemyUnits = Units(false, enemies);
            NotifyOnSceneInitialized();

            if (deck.Ship.Value != null)
                Spawn(InBattleFriendShip, new PCBattleShipStatus(deck.Ship.Value, true), ship => new FriendBattleShipAIFSM(ship), friends);
            InBattleFriendUnits.OnAdd.Subscribe(ShowPinchMark).AddTo(this);
            InBattleFriendUnits.SetStatusList(new BattleUnitStatusList(deck.Members, true));
            StartCoroutine(Run());
        }

        IEnumerator Run()
        {
            var result = WaveResult.MissionClear;
            for (var i = 0; i < waves.Length && result == WaveResult.MissionClear; i++)
            {
                var wave = waves[i];
                currentWave.Value = i + 1;
                currentBattleWave.Value = wave;
                InBattleEnemyUnits.SetStatusList(wave.Members);
                if (wave.Ship != null)
                    Spawn(InBattleEnemyShip, wave.Ship, ship => StageType == StageType.Arena ? new AI.Ship.Arena.EnemyBattleShipAIFSM(ship) : new AI.Ship.Mission.EnemyBattleShipAIFSM(ship), enemies);
                wave.OnUnitItemsDrops.Merge(wave.OnShipItemDrops).Subscribe(Drop).AddTo(this);
                PassiveSkillManager.Instance.BeginWave(wave);
                currentState.Value = BattleState.ReadyWave;
                Debug.Log(string.Format("Battle: wave {0}/{1}", i + 1, waves.Length));
                yield return new WaitForSeconds(ReadySeconds);

                currentState.Value = BattleState.InBattle;
                wave.Timer.Start();
                WaveResult? judged;
                while ((judged = Judge(wave)) == null)
                {
                    yield return null;
                }
                wave.Timer.Stop();
                PassiveSkillManager.Instance.EndWave();
                clearSec += wave.Timer.ElapsedSec;
                result = judged.Value == WaveResult.WaveClear ? WaveResult.MissionClear : judged.Value;
                if (result == WaveResult.MissionClear && i + 1 < waves.Length)
                {
                    currentState.Value = BattleState.ChangeToNextWave;
                    yield return new WaitForSeconds(ChangeSeconds);
                    if (InBattleEnemyShip.BattleShip.Value != null) Destroy(InBattleEnemyShip.BattleShip.Value.gameObject);
                    InBattleEnemyShip.Set(null);
                }
            }
            currentState.Value = result == WaveResult.MissionClear ? BattleState.Win : BattleState.Lose;
            Debug.Log("Battle: " + currentState.Value + " (" + result + ")");
            if (StageType == StageType.Arena) FinishArena(result); else Finish(result);
        }

        /// <summary>WaveClear when the wave's enemies are all down, a failure, or null while it goes on.</summary>
        WaveResult? Judge(BattleWave wave)
        {
            if (InBattleEnemyUnits.Count == 0 && wave.Members.IsAllDead && (wave.Ship == null || wave.Ship.IsDead.Value))
                return WaveResult.WaveClear;
            var ship = InBattleFriendShip.BattleShip.Value;
            if (ship != null && ship.Status.IsDead.Value) return WaveResult.FailureByShipDestructed;
            if (InBattleFriendUnits.Count == 0) return WaveResult.FailureByTotalDestructed;
            if (wave.Timer.Remaining.Value == 0) return WaveResult.FailureByTimeUp;
            return null;
        }

        void Finish(WaveResult result)
        {
            // The result panel comes once the call ends, with or without a reply (a refused one ends after its popup).
            API.Quest_Clear(questId, result, clearSec).Subscribe(r =>
            {
                LocalUser.Instance.Update(r.Response.t_user_status);
                if (r.Response.user_quest.quest_id != 0) LocalUser.Instance.UserQuest.Update(new[] { r.Response.user_quest });
            }, () =>
            {
                var panel = Part("Result");
                Label("ResultLabel", panel).text = string.Format("{0}  {1}s  drops {2}",
                    result == WaveResult.MissionClear ? "Mission clear" : "Mission failed: " + result, clearSec, drops);
                Back(panel, Scene.MissionMap);
            }).AddTo(this);
        }

        void FinishArena(WaveResult result)
        {
            var panel = Part("Result");
            // Back comes once the call ends, with or without a reply (a refused one ends after its popup).
            API.Arena_BattleEnd(ArenaToken, result).Subscribe(r =>
            {
                LocalUser.Instance.UserArena.Update(r.Response.t_user_arena);
                Label("ResultLabel", panel).text = string.Format("{0}  arena pt +{1}  title pt +{2}  rank {3} -> {4}",
                    currentState.Value, r.Response.arena_pt_add, r.Response.title_pt_add, r.Response.rank_old, r.Response.rank_new);
            }, () =>
            {
                Back(panel, Scene.Arena);
            }).AddTo(this);
        }

        /// <summary>The result panel's Back, to the scene the battle came from (else the given one).</summary>
        void Back(Transform panel, Scene scene)
        {
            var back = Label("BackButton", panel);
            back.text = "Back";
            EventDelegate.Add(back.gameObject.AddComponent<UIButton>().onClick, () => LevelManager.Instance.BackToPreviousSceneOrDefault(scene));
        }

        void LateUpdate()
        {
            var wave = currentBattleWave.Value;
            info.text = wave == null ? "" : string.Format("Wave {0}/{1}  {2}  Time {3}", currentWave.Value, waves.Length, currentState.Value, wave.Timer.Remaining.Value);
        }

        InBattleUnits Units(bool friend, Transform parent)
        {
            var units = new InBattleUnits(friend, unit => new UnitAIFSM(unit)).AddTo(this);
            units.SetPool(new UnitPool(parent));
            units.SetInBattleShip(friend ? InBattleFriendShip : InBattleEnemyShip);
            return units;
        }

        void Spawn(InBattleShip side, AbstractBattleShipStatus status, Func<BattleShip, AbstractBattleShipAIFSM> ai, Transform parent)
        {
            var ship = new GameObject(status.Status.Name).AddComponent<BattleShip>();
            ship.transform.SetParent(parent, false);
            ship.transform.position = StageManager.Instance.GetBattleShipEnterBeginPosition(Math.Max(1, currentWave.Value), status.IsFriend);
            ship.Initialize(status, ai);
            side.Set(ship);
        }

        /// <summary>A friend unit gets a pinch mark that shows while its HP is low.</summary>
        void ShowPinchMark(BattleUnit unit)
        {
            var mark = EffectManager.Instance.GetEffectInstance("PrefabBattleEffect/PinchMark", false) as PinchMark;
            mark.gameObject.name = "PinchMark " + unit.name;
            mark.target = unit;
            EffectManager.Instance.PlayEffect(mark);
            unit.OnDie.Take(1).Subscribe(_ => EffectManager.Instance.StopEffect(mark)).AddTo(this);
        }

        /// <summary>A defeated enemy's items fly from the enemy line to the top of the screen.</summary>
        void Drop(IItemDroppable item)
        {
            drops += item.DropList.Length;
            var effect = EffectManager.Instance.GetEffectInstance("PrefabBattleEffect/ItemDrop", false) as ItemDrop;
            effect.Init(new Vector3(3f, 0f, 0f), new Vector3(Screen.width * 0.9f, Screen.height * 0.9f, 0f), Camera.main);
            EffectManager.Instance.PlayEffect(effect);
        }

        Transform Part(string name)
        {
            var part = new GameObject(name).transform;
            part.SetParent(transform, false);
            return part;
        }

        static UILabel Label(string name, Transform parent)
        {
            var label = new GameObject(name).AddComponent<UILabel>();
            label.transform.SetParent(parent, false);
            return label;
        }

        void OnDestroy()
        {
            foreach (var wave in waves) wave.Dispose();
            if (Instance == this) Instance = null;
        }
    }
}

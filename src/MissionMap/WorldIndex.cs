/*
 * One numbered stage slot on the world map: it owns the path arrows into the stage, a button, a
 * collider, and a stage icon created when a quest is bound. It also acts as the release-effect
 * handler for that icon, blocking touch input and opening the previous path while the effect
 * plays. Friend icons requested before the icon exists wait on a reactive property until Init sets
 * it.
 */
using System;
using System.Collections;
using DRADELOR.StoryMission;
using DRADELOR.UI;
using UniRx;
using UnityEngine;

namespace DRADELOR.MissionMap
{
	[RequireComponent(typeof (UIButton))]
	[RequireComponent(typeof (BoxCollider))]
	public class WorldIndex : MonoBehaviour, IDisposable, ReleaseEffectHandler
	{
		[SerializeField]
		private UIButton button;

		[SerializeField]
		private GameObject normalArrow;

		[SerializeField]
		private GameObject grayArrow;

		[SerializeField]
		private Animator normalArrowAnimator;

		[SerializeField]
		private Animator previousStageArrowAnimator;

		[SerializeField]
		private UnityEngine.Transform oneTimeStageScopePos;

		[SerializeField]
		private UnityEngine.Transform roundStageScopePos;


		/// <summary>
		/// Slot number, set from the object name in Reset; slot n is bound to the n-th quest of the
		/// area.
		/// </summary>
		[SerializeField]
		int _index;
		public int index
		{
			get
			{
				return _index;
			}
		}
		public Master.Quest Quest
		{
			get;
			private set;
		}

		[SerializeField]
		BoxCollider Collider;
		/// <summary>
		/// One-time stages get a 100 by 100 hit area, round stages 150 by 150.
		/// </summary>
		readonly Vector3 ONE_TIME_OBJECT_COLLIDER_SIZE = new Vector3(100 , 100, 1);
		readonly Vector3 ROUND_OBJECT_COLLIDER_SIZE = new Vector3(150, 150, 1);


		StageObjectIcon _icon;
		ReactiveProperty<StageObjectIcon> icon = new ReactiveProperty<StageObjectIcon>();

		private void Awake()
		{
			// The reactive property is disposed with this component.
			icon.AddTo(this);
		}

		/// <summary>
		/// Editor reset wiring: the object name must parse as an integer, so an object named 5 gets
		/// index 5 and takes its previous-path animator from sibling 4, unless its own
		/// BlueLinePrevious child exists, which then takes precedence.
		/// </summary>
		void Reset()
		{
			//index = 固有番号
			_index = int.Parse(gameObject.name);
			UnityEngine.Transform previousStage = gameObject.transform.parent.FindChild((_index - 1).ToString());
			if (previousStage != null)
			{
				previousStageArrowAnimator = previousStage.transform.FindChild("BlueLine").gameObject.GetComponent<Animator>();
			}
			UnityEngine.Transform blueLinePrevious = gameObject.transform.Find("BlueLinePrevious");
			if (blueLinePrevious != null)
			{
				previousStageArrowAnimator = gameObject.transform.Find("BlueLinePrevious").gameObject.GetComponent<Animator>();
			}

			normalArrow = gameObject.transform.FindChild("BlueLine").gameObject;
			oneTimeStageScopePos = gameObject.transform.FindChild("OneTimeStageScopePosition");
			roundStageScopePos = gameObject.transform.FindChild("RoundStageScopePosition");
			var lineGray = gameObject.transform.FindChild("lineGray");
			if (lineGray != null)
			{
				grayArrow = lineGray.gameObject;
			}
			// The gray line comes from lineGray, or from GrayLine when that child is absent.
			if (grayArrow == null)
			{
				grayArrow = gameObject.transform.FindChild("GrayLine").gameObject;
			}
			button = GetComponent<UIButton>();
			Collider = GetComponent<BoxCollider>();
			normalArrowAnimator = normalArrow.GetComponent<Animator>();
		}
		
		public void AnimationStarted()
		{
			// Input stays blocked until AnimationFinished reverses both steps.
			TouchGuard.Instance.Show();
			EasyTouch.SetEnabled(false);
			if (previousStageArrowAnimator != null) 
			{
				previousStageArrowAnimator.SetTrigger("OpenWay");
			}
		}

		public void AnimationFinished()
		{
			TouchGuard.Instance.Hide();
			EasyTouch.SetEnabled(true);
		}

		/// <summary>
		/// Binds the slot to its quest: the stage icon goes to the scope position of its kind
		/// (one-time or round stage), with the collider sized to it; the path to a reachable stage
		/// is drawn blue, to a locked one gray, and only a reachable stage takes taps.
		/// </summary>
		public void Init(Master.Quest quest)
		{
			Quest = quest;
			ScopePosition = quest.one_time_flag ? oneTimeStageScopePos : roundStageScopePos;
			Collider.size = quest.one_time_flag ? ONE_TIME_OBJECT_COLLIDER_SIZE : ROUND_OBJECT_COLLIDER_SIZE;
			normalArrow.SetActive(quest.CanAccess);
			grayArrow.SetActive(!quest.CanAccess);
			button.isEnabled = quest.CanAccess;
			// The icon is stored in the property last, after its Init, so waiting friend
			// coroutines only ever see a ready icon.
			_icon = WorldQuestIndicesFactory.Instance.CreateStageObjectIcon();
			_icon.transform.SetParent(ScopePosition, false);
			_icon.Init(quest, this);
			icon.Value = _icon;
		}

		public void ResetInitialStatus()
		{
			button.isEnabled = true;
		}

		public void AddLineFriendIcon(DTO.line_friend_progress_list friend)
		{
			StartCoroutine(AddLineFriendCoroutine(friend));
		}

		private IEnumerator AddLineFriendCoroutine(DTO.line_friend_progress_list friend)
		{
			StageObjectIcon stageIcon = null;
			// The property sends its current value on subscribe, so an icon set earlier is taken
			// at once; errors go to the error log.
			yield return icon.Where(a => a != null)
				.Take(1)
				.StartAsCoroutine(x => stageIcon = x,Debug.LogError);
			stageIcon.AddLineFriend(friend);
		}

		/// <summary>
		/// トランジションカメラの注視点
		/// </summary>
		public UnityEngine.Transform ScopePosition
		{
			get;
			private set;
		}
		
		public void Dispose()
		{
		}

		public IObservable<Unit> OnClickAsObservable
		{
			get
			{
				return button.OnClickAsObservable();
			}
		}
	}
}

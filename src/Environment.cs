/*
 * Gives UnlockType extension methods that look up the local user's unlock entry for a type, decide
 * guide and save behaviour, and build unlock messages. An Environment class lazily caches the game
 * and CDN server roots. The lookups need LocalUser.Instance.UserUnlockList to be filled, and the
 * roots need APIManager.Instance.Server to be set.
 */
using System.Linq;
using DRADELOR.Model;
using SydaBex.Line;
using UnityEngine;

namespace DRADELOR
{
	public static class UnlockTypeExtensions
	{
		public static bool IsGuideExist(this UnlockType type)
		{
			// Starts false, so event and story quests return false without setting it. Leader
			// rental has a guide only for LINE logins, and every other type has one.
			var isAvailable = false;
			switch (type)
			{
				case UnlockType.BATTLE_LEADER_RENTAL:
					isAvailable = APIManager.Instance.LoginType == LoginType.LINE;
					break;
				case UnlockType.EVENT_QUEST:
				case UnlockType.STORY_QUEST:
					break;
				default:
					isAvailable = true;
					break;
			}
			return isAvailable;
		}

		/// <summary>
		/// guide.jsonへの書き戻しが必要なアンロックタイプであるについて確認します。
		/// 書き戻しが必要なアンロックのガイド表示はすべてパラメータのみで制御されるため、ローカル上でのガイド状態は保持できません。
		/// </summary>
		/// <returns>書き戻しが必要ならばtrue、不要ならばfalse</returns>
		public static bool IsNeedToSave(this UnlockType type)
		{
			// The blank lines only group the cases; all of them fall through to the same true
			// result.
			switch (type)
			{
				case UnlockType.BATTLE_LEADER_RENTAL:
				case UnlockType.MS_EVOLVE:
				case UnlockType.PILOT_CHANGE:
				case UnlockType.SHIP_EVOLVE:

				case UnlockType.DAILY_QUEST:
				case UnlockType.EXP_ITEM:
				case UnlockType.SHOP_TOP:
				case UnlockType.ARENA_TOP:
				case UnlockType.PILOT_UNION:

				case UnlockType.GUIDE:
					return true;
				default:
					return false;
			}
		}

		public static bool IsNeedToGuide(this UnlockType type)
		{
			// First throws if the unlock list has no entry for this type. IsAvailable and
			// IsUnlocked below use the same lookup.
			return LocalUser.Instance.UserUnlockList.First(unlock => unlock.ID == type).IsNeedToGuide();
		}

		public static UniRx.ReadOnlyReactiveProperty<bool> IsAvailable(this UnlockType type)
		{
			return LocalUser.Instance.UserUnlockList.First(unlock => unlock.ID == type).IsAvailable;
		}
		public static UniRx.ReadOnlyReactiveProperty<bool> IsUnlocked(this UnlockType type)
		{
			return LocalUser.Instance.UserUnlockList.First(unlock => unlock.ID == type).Unlocked;
		}
		public static string UnlockMessage(this UnlockType type)
		{
			// Each listed type puts its feature label into the lbl_unlock2 template. Any other
			// type gets a fixed fallback text that is not localized.
			switch (type)
			{
				case UnlockType.TOTAL_ACHIEVEMENT:
					return string.Format(Localization.Get("lbl_unlock2"), Localization.Get("lbl_mypage_order"));

				case UnlockType.MS_GRADE_UP:
					return string.Format(Localization.Get("lbl_unlock2"), Localization.Get("lbl_unit_kaizo"));

				case UnlockType.BATTLE_LEADER_RENTAL:
					return string.Format(Localization.Get("lbl_unlock2"), Localization.Get("lbl_unlock_leader_rental"));

				case UnlockType.STORY_QUEST:
					return string.Format(Localization.Get("lbl_unlock2"), Localization.Get("lbl_dailymission_storymission"));

				case UnlockType.EVENT_QUEST:
					return string.Format(Localization.Get("lbl_unlock2"), Localization.Get("lbl_unlock_em"));

				case UnlockType.DAILY_QUEST:
					return string.Format(Localization.Get("lbl_unlock2"), Localization.Get("lbl_dailymission_daily"));

				case UnlockType.SHOP_TOP:
					return string.Format(Localization.Get("lbl_unlock2"), Localization.Get("lbl_common_shop"));

				case UnlockType.ARENA_TOP:
					return string.Format(Localization.Get("lbl_unlock2"), Localization.Get("lbl_unlock_arena"));

				case UnlockType.PILOT_UNION:
					return string.Format(Localization.Get("lbl_unlock2"), Localization.Get("lbl_unlock_pilot_unio"));

				default:
					return "文言が設定されていません。";
			}
		}
	}

	public class Environment
	{
		/// <summary>
		/// Stay null until the matching property is first read.
		/// </summary>
		static string urlRoot = null;
		static string imgRoot = null;

		public static string URL_ROOT
		{
			get
			{
				// The server value is read once and then reused, so later changes to APIManager's
				// server are not seen. A trailing slash is added so that relative paths can be
				// appended directly.
				if (string.IsNullOrEmpty(urlRoot))
				{
					urlRoot = APIManager.Instance.Server.GameServer;
					if (!urlRoot.EndsWith("/"))
					{
						urlRoot += "/";
					}
				}
				return urlRoot;
			}
		}

		public static string IMG_ROOT
		{
			get
			{
				if (string.IsNullOrEmpty(imgRoot))
				{
					imgRoot = APIManager.Instance.Server.CDNServer;
					if (!imgRoot.EndsWith("/"))
					{
						imgRoot += "/";
					}
				}
				return imgRoot;
			}
		}
	}
}

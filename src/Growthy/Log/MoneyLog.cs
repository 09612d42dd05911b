/*
 * Builds the dictionary for one money log entry. Create fills a fixed set of keys from its
 * arguments, the local user's level and the client device time. The nested classes hold the string
 * codes that callers pass as the tag and the reason. Each call returns a new dictionary, so the
 * caller can add or change keys before using it.
 */
using System.Collections.Generic;

namespace DRADELOR.Growthy.Log {
	public static class MoneyLog {
		/// <summary>
		/// Codes for the L_TAG argument of Create; Create stores whatever string it receives and
		/// does not check it against these.
		/// </summary>
		public static class L_TAG {
			public const string FC = "FC";
			public const string SC = "SC";
			public const string AP = "AP";
		}

		/// <summary>
		/// Reason codes for the L_MRSN argument, split into a G_ prefixed group and a U_ prefixed
		/// group; each string value equals its constant's name.
		/// </summary>
		public static class L_MRSN {
			public const string G_BUY_AT_SHOP = "G_BUY_AT_SHOP";
			public const string G_BUY_BY_1ST = "G_BUY_BY_1ST";
			public const string G_BUY_BY_2ND = "G_BUY_BY_2ND";
			public const string G_BUY_BY_FP = "G_BUY_BY_FP";
			public const string G_BUY_BY_AP = "G_BUY_BY_AP";
			public const string G_FREE_CHARGE = "G_FREE_CHARGE";
			public const string G_GAME_PLAY = "G_GAME_PLAY";
			public const string G_TEAM_PLAY = "G_TEAM_PLAY";
			public const string G_FIRST_USE_REWARD = "G_FIRST_USE_REWARD";
			public const string G_ATTENDANCE_REWARD = "G_ATTENDANCE_REWARD";
			public const string G_REVIER_REWARD = "G_REVIER_REWARD";
			public const string G_SOCIAL_REWARD = "G_SOCIAL_REWARD";
			public const string G_LEVEL_UP_REWARD = "G_LEVEL_UP_REWARD";
			public const string G_RANKING_REWARD = "G_RANKING_REWARD";
			public const string G_COLLECTION_REWARD = "G_COLLECTION_REWARD";
			public const string G_EVENT_REWARD = "G_EVENT_REWARD";
			public const string G_OPERATOR_REWARD = "G_OPERATOR_REWARD";
			public const string G_COUPON_REGISTER = "G_COUPON_REGISTER";
			public const string G_AUTO_REGENERATION = "G_AUTO_REGENERATION";
			public const string G_SELL_ITEM = "G_SELL_ITEM";
			public const string G_SELL_CHAR = "G_SELL_CHAR";
			public const string G_QUEST_REWARD = "G_QUEST_REWARD";
			public const string G_ACHIEVEMENT_REWARD = "G_ACHIEVEMENT_REWARD";
			public const string U_BUY_GOLD = "U_BUY_GOLD";
			public const string U_BUY_FP = "U_BUY_FP";
			public const string U_BUY_AP = "U_BUY_AP";
			public const string U_GAME_PLAY = "U_GAME_PLAY";
			public const string U_TEAM_PLAY = "U_TEAM_PLAY";
			public const string U_BUY_ITEM = "U_BUY_ITEM";
			public const string U_BUY_CHARACTER = "U_BUY_CHARACTER";
			public const string U_UPGRADE_CHARACTER = "U_UPGRADE_CHARACTER";
			public const string U_USE_GACHA_PACKAGE_1 = "U_USE_GACHA_PACKAGE_1";
			public const string U_USE_GACHA_PACKAGE_2 = "U_USE_GACHA_PACKAGE_2";
			public const string U_USE_GACHA_PACKAGE_3 = "U_USE_GACHA_PACKAGE_3";
			public const string U_EVOLUTION_ITEM = "U_EVOLUTION_ITEM";
			public const string U_REINFORCE_ITEM = "U_REINFORCE_ITEM";
			public const string U_SYNTHESIS_ITEM = "U_SYNTHESIS_ITEM";
			public const string U_EVOLUTION_CHARACTER = "U_EVOLUTION_CHARACTER";
			public const string U_REINFORCE_CHARACTER = "U_REINFORCE_CHARACTER";
			public const string U_SYNTHESIS_CHARACTER = "U_SYNTHESIS_CHARACTER";
		}


		/// <summary>
		/// 생성시 L_TAG와 사용금액은 선택사항임.
		/// </summary>
		public static Dictionary<string, object> Create(string L_TAG = "", string L_MRSN = "", int L_FMONEY_C = 0, int L_FMONEY_A = 0) {
			// Each key below is added exactly once, so Dictionary.Add cannot throw for a duplicate
			// here; adding one of these keys again to the returned dictionary would throw, while
			// setting it through the indexer overwrites it.
			var log = new Dictionary<string, object>();
			log.Add("L_LOGTYPE", "MONEY");
			// Inside Create the parameter L_TAG hides the nested class L_TAG, so this stores the
			// argument, which is an empty string when it is omitted.
			log.Add("L_TAG", L_TAG);
			// The level is read from LocalUser.Instance at call time and stored as a string, so
			// the entry keeps the level the user had when the entry was built.
			log.Add("L_ULV", DRADELOR.Model.LocalUser.Instance.Lv.Value.ToString());
			log.Add("L_MRSN", L_MRSN);
			// The detail and both L_PMONEY fields are always fixed (empty, 0, 0); only the
			// L_FMONEY pair comes from the caller, e.g. Create(L_TAG.FC, L_MRSN.U_BUY_ITEM, 100,
			// 500) stores L_FMONEY_C 100 and L_FMONEY_A 500.
			log.Add("L_MRSN_DTL", string.Empty);
			log.Add("L_PMONEY_C", 0);
			log.Add("L_FMONEY_C", L_FMONEY_C);
			log.Add("L_PMONEY_A", 0);
			log.Add("L_FMONEY_A", L_FMONEY_A);
			// The timestamp is taken from LogUtility.GetClientDeviceTime when Create runs, not
			// when the entry is later used.
			log.Add("L_CDT", LogUtility.GetClientDeviceTime());
			return log;
		}
	}
}

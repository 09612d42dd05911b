/*
 * Builds the play-end log entry as a dictionary and supplies helpers that turn game state into
 * some of its field values. GetL_GMOD maps a quest mode to an L_GMOD code. GetL_CHAR turns a deck
 * and an optional friend unit into the L_CHAR array and the L_FCHAR entry, and the caller then
 * passes these results to Create. Unlike the money log, Create takes the user level from its
 * caller instead of reading it itself.
 */
using DRADELOR.Model;
using System.Collections.Generic;
using System.Linq;

namespace DRADELOR.Growthy.Log {
	public static class PlayendLog {
		/// <summary>
		/// Create always writes this tag itself, so callers never pass it.
		/// </summary>
		public static class L_TAG {
			public const string PLAYEND = "PLAYEND";
		}

		/// <summary>
		/// GetL_GMOD never produces TUTORIAL or PVP, so a caller that needs them passes them to
		/// Create directly.
		/// </summary>
		public static class L_GMOD {
			public const string TUTORIAL = "TUTORIAL";
			public const string EVENT = "EVENT";
			public const string PVP = "PVP";
			public const string NORMAL = "NORMAL";
			public const string STORYNORMAL = "STORYNORMAL";
			public const string STORYHARD = "STORYHARD";
			public const string DAILY = "DAILY";
		}

		public static class L_PWIN {
			public const string WIN = "WIN";
			public const string LOSE = "LOSE";
			public const string RETIRE = "RETIRE";
		}

		public static class L_PWIN_DTL {
			public const string STAR1 = "STAR1";
			public const string STAR2 = "STAR2";
			public const string STAR3 = "STAR3";
			public const string BYSHIP = "BYSHIP";
			public const string BYUNIT = "BYUNIT";
			public const string TIMEUP = "TIMEUP";
		}

		public static class L_REP {
			public const string Y = "Y";
			public const string N = "N";
		}

		public static class L_AUTO {
			public const string Y = "Y";
			public const string N = "N";
		}

		/// <summary>
		/// Every argument defaults to an empty string, 0 or null and is stored unchanged under the
		/// key of the same name; a null L_CHAR or L_FCHAR is stored as null, not left out.
		/// </summary>
		public static Dictionary<string, object> Create(string L_PID = "", string L_ULV = "", string L_ULV_S = "", string L_GMOD = "", string L_STG = "", string L_PWIN = "", string L_PWIN_DTL = "", int L_SCR = 0, int L_KMON = 0, int L_CASH_G = 0, int L_GOLD_G = 0, int L_EXPR_G = 0, int L_PTM = 0, string L_REP = "", string L_AUTO = "", Dictionary<string, object>[] L_CHAR = null, Dictionary<string, object> L_FCHAR = null) {
			var log = new Dictionary<string, object>();
			log.Add("L_LOGTYPE", "PLAYEND");
			log.Add("L_TAG", "PLAYEND");
			log.Add("L_PID", L_PID);
			log.Add("L_ULV", L_ULV);
			log.Add("L_ULV_S", L_ULV_S);
			log.Add("L_GMOD", L_GMOD);
			log.Add("L_STG", L_STG);
			log.Add("L_PWIN", L_PWIN);
			log.Add("L_PWIN_DTL", L_PWIN_DTL);
			log.Add("L_SCR", L_SCR);
			log.Add("L_KMON", L_KMON);
			log.Add("L_CASH_G", L_CASH_G);
			log.Add("L_GOLD_G", L_GOLD_G);
			log.Add("L_EXPR_G", L_EXPR_G);
			log.Add("L_PTM", L_PTM);
			log.Add("L_REP", L_REP);
			log.Add("L_AUTO", L_AUTO);
			log.Add("L_CHAR", L_CHAR);
			// L_SKILL and L_PGID have no parameter and are always empty strings.
			log.Add("L_SKILL", string.Empty);
			log.Add("L_PGID", string.Empty);
			log.Add("L_FCHAR", L_FCHAR);
			log.Add("L_CDT", LogUtility.GetClientDeviceTime());
			return log;
		}

		public static string GetL_GMOD(QuestMissionMode mode) {
			// The local variable shares its name with the nested class L_GMOD, which is why each
			// case names the class as PlayendLog.L_GMOD; a mode with no case leaves it null, and
			// null is returned.
			string L_GMOD = null;
			switch(mode) {
				case QuestMissionMode.NORMAL_MISSION:
					L_GMOD = PlayendLog.L_GMOD.NORMAL;
					break;
				case QuestMissionMode.NORMAL_STORY:
					L_GMOD = PlayendLog.L_GMOD.STORYNORMAL;
					break;
				case QuestMissionMode.HARD_STORY:
					L_GMOD = PlayendLog.L_GMOD.STORYHARD;
					break;
				case QuestMissionMode.DAILY_MISSION:
					L_GMOD = PlayendLog.L_GMOD.DAILY;
					break;
				case QuestMissionMode.EVENT_MISSION:
					L_GMOD = PlayendLog.L_GMOD.EVENT;
					break;
			}
			return L_GMOD;
		}

		/// <summary>
		/// 로그 생성시 인자로 넘긴 유닛들이 무조건 캐릭터가 된다. 아이템으로 만들고싶다면 별도로 생성해야함.
		/// </summary>
		public static void GetL_CHAR(UserDeck deck, Unit friend, out Dictionary<string, object>[] L_CHAR, out Dictionary<string, object> L_FCHAR) {
			// deck is dereferenced without a check, so it must not be null.
			if(deck.Ship.Value != null) {
				// With a ship the array gets one extra slot: for 3 members it has length 4, with
				// the members at indexes 0 to 2 in deck order and the ship at index 3.
				L_CHAR = new Dictionary<string, object>[deck.Members.Count + 1];
				for(int i = 0; i < deck.Members.Count; i++) {
					L_CHAR[i] = CharInfo.CreateForPlayendLog(deck.Members[i]);
				}
				L_CHAR[L_CHAR.Length - 1] = CharInfo.CreateForPlayendLog(deck.Ship.Value);
			} else {
				// Without a ship the array holds only the members, and they are built with
				// CharInfo.Create instead of CreateForPlayendLog.
				L_CHAR = deck.Members.Select(m => CharInfo.Create(m)).ToArray();
			}

			// A null friend gives a null L_FCHAR, which Create stores as it is.
			L_FCHAR = friend == null ? null : CharInfo.Create(friend);
		}
	}
}

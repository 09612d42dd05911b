/*
 * Gathers app-wide values in one static class: limits, prices, timers and storage keys as const
 * fields, plus colors, the language list, unlock pairs and notification tables as static fields.
 * Const values are copied into calling code when it is compiled, while static fields are set in
 * textual order when the class is first used at runtime. That order matters: BPOverlimitColor
 * copies StaminaOverLimitColor, a struct value, and would get the default color if moved above it.
 * The notification tables call Localization.Get at that moment with one shared key for all four
 * language entries, and keep those results from then on.
 */
namespace DRADELOR {
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UniRx;

    /// <summary>
    /// LGSDGアプリ共通の定数クラス
    /// </summary>
    public static class Constants {

        /// <summary>
        /// 端末に格納するFacebookID情報に使用するappId
        /// iOSのアプリIDが入る（スキーム名）
        /// </summary>
        public const string APP_ID = "com.lantezo.LGSDG";

        #region マスター共通.

        /// <summary>
        /// レアリティ上限値.
        /// </summary>
        public const int MSMaxRarity = 6;

        /// <summary>
        /// 強化度数上限値.
        /// </summary>
        public const int MSMaxGrade = 9;

        #endregion

        #region パイロット、ユーザー系.

        /// <summary>
        /// マドカパイロットパイロットID
        /// </summary>
        public const int CommonPilotId = 9999;

        /// <summary>
        /// マドカユーザーパイロットID
        /// </summary>
        public const int CommonUserPilotID = 0;

        /// <summary>
        /// パイロット所持上限数
        /// </summary>
        public const int PilotMaxCount = 200;

        /// <summary>
        /// パイロット売却基礎値.
        /// </summary>
        public const int BasePilotSellPrice = 100;

        /// <summary>
        /// ユーザーの最大レベル
        /// </summary>
        public const int UserMaxLv = 100;

        /// <summary>
        /// 艦のレアリティ数
        /// </summary>
        public const int ShipMaxRarity = 6;

        /// <summary>
        /// パイロットスキルのレベル上限
        /// </summary>
        public const int PilotSkillLvMax = 1;

        /// <summary>
        /// 体力回復に必要なダイヤモンド数
        /// </summary>
        public const int NeedDiamondForEnergyRecovery = 5;

        /// <summary>
        /// デッキの艦数上限
        /// </summary>
        public const int MaxDeckMember = 5;

        /// <summary>
        /// 上限SP
        /// </summary>
        public const int MaxSP = 100;

        /// <summary>
        /// BattlePoint回復に必要な秒数(1800秒=30分) 
        /// </summary>
        public const int BattlePointChargeTime = 1800;

        /// <summary>
        /// スタミナ回復に必要な秒数(21600秒=6時間) 
        /// </summary>
        public const int StaminaCoolTime = 21600;
        /// <summary>
        /// This has no summary. It shares the value 100 with UserMaxLv, MaxSP and
        /// BasePilotSellPrice, but each is its own constant, so changing one leaves the others as
        /// they are.
        /// </summary>
        public const int MaxStaminaPresentCount = 100;

        # endregion

        #region ユーザー招待系.
        /// <summary>
        /// 招待制限数
        /// </summary>
        public const int MaxInvitationCount = 20;
        #endregion

        #region プレゼント系.

        /// <summary>
        /// プレゼントボックスの受取数制限.
        /// </summary>
        public const int PresentBoxLimit = 8;

        /// <summary>
        /// プレゼントボックスの受取数制限解放者ボーナス.
        /// </summary>
        public const int PresentBoxEarlyCoinBonus = 100;

        #endregion

        /// <summary>
        /// 緯度、経度の基準ズームレベル
        /// </summary>
        public const float InitialCameraScaleRate = 0.55f;

        #region マップのおまけ要因.

        /// <summary>
        /// マップのランダム惑星の数量.
        /// </summary>
        public const int NumberOfMissionMapRandomPlanetCount = 20;

        /// <summary>
        /// マップに生成できるランダム惑星数の上限.
        /// </summary>
        public const int NumberOfMissionMapGenerateRandomPlanetLimit = 5;

        #endregion

        #region 強さ判定.

        /// <summary>
        /// 強さの境界:HP
        /// </summary>
        public const double HigherStatusBoundaryHP = 50000;

        /// <summary>
        /// 強さの境界:各値.
        /// </summary>
        public const double HigherStatusBoundaryValue = 2147483647;

        #endregion

        #region 課金項目.

        /// <summary>
        /// SP回復ダイヤ価格.
        /// </summary>
        public const int SPDiamondPrice = 5;

        /// <summary>
        /// ミッションの消費BPの上限.
        /// </summary>
        public const int BPMax = 3;

        /// <summary>
        /// BPチケット回復ダイヤ価格.
        /// </summary>
        public const int BPDiamondPrice = 5;

        /// <summary>
        /// ストーリーミッション再チャレンジ回数追加ダイヤ価格.
        /// </summary>
        public const int StoryMissionDiamondPrice = 3;

        #endregion

        #region ランクマッチ関連.

        /// <summary>
        /// Ranked-match steps rise strictly from Grade1 to Grade6 (3, 5, 7, 10, 15, 20, gaps of 2,
        /// 2, 3, 5, 5). They are separate from MSMaxGrade, which caps enhancement at 9.
        /// </summary>
        public const int Grade1 = 3;
        public const int Grade2 = 5;
        public const int Grade3 = 7;
        public const int Grade4 = 10;
        public const int Grade5 = 15;
        /// <summary>
        /// Grade6 is the highest step at 20. The steps are separate fields and not an array, so a
        /// step above it needs a new constant.
        /// </summary>
        public const int Grade6 = 20;

        #endregion

        #region デイミッション関連.

        /// <summary>
        /// Number of daily-mission challenges, 2; unlike the diamond prices in this class it counts
        /// attempts, not currency.
        /// </summary>
        public const int DailyMissionChallengeCount = 2;
        /// <summary>
        /// 30 * 60 is folded at compile time to 1800 seconds, thirty minutes. That is the same
        /// length as BattlePointChargeTime, though the two are set independently.
        /// </summary>
        public const int DailyMissionOpenSeconds = 30 * 60;
        /// <summary>
        /// Diamond cost tied to opening a daily mission; at 10 it is double the 5-diamond prices in
        /// the billing region above.
        /// </summary>
        public const int DailyMissionOpenDiamond = 10;
        /// <summary>
        /// Count of keys tied to opening a daily mission, set to 1, kept apart from the diamond
        /// cost above.
        /// </summary>
        public const int DailyMissionOpenKey = 1;

        #endregion
        
        #region その他.
        
        /// <summary>系譜対象の強化数値</summary>
        public const int SeriesBonusLv = 10;

        #endregion

        #region キー定義.

        /// <summary>
        /// The save keys share the DRADELOR_ prefix and must stay distinct. Two equal strings would
        /// make two features read and write one stored entry, and renaming a string leaves data
        /// saved under the old key unread.
        /// </summary>
        public const string UnitListSortSaveKey = "DRADELOR_UnitListSortFilterSaveKey";
        public const string ShipListSortSaveKey = "DRADELOR_ShipListSortFilterSaveKey";
        public const string PilotListSortSaveKey = "DRADELOR_PilotListSortFilterSaveKey";
        /// <summary>
        /// Format string with two placeholders: string.Format(UnitSkillReadFlag, 12, 3) gives
        /// DRADELOR_UNIT_SKILL_READ_KEY_12_3, so each pair of values gets its own key. Swapping the
        /// arguments yields a different key.
        /// </summary>
        public const string UnitSkillReadFlag = "DRADELOR_UNIT_SKILL_READ_KEY_{0}_{1}";
        /// <summary>
        /// A single fixed key, so its stored value is shared by every caller that uses it, rather
        /// than one per pair as with UnitSkillReadFlag.
        /// </summary>
        public const string UnlockGM2RecommendKey = "DRADELOR_UnlockGM2RecommendKey";
        /// <summary>
        /// フレンドリスト一覧の注視済みキー
        /// </summary>
        public const string FriendListAttentionKey = "DRADELOR_FriendListAttentionKey";

        /// <summary>
        /// ストアレビュー制御の保存キー
        /// </summary>
        public const string StoreReviewKey = "DRADELOR_StoreReviewKey";

        #endregion
		
        #region ゲーム固有の設定値

        public const string CPID = "SDG_GG";

        /// <summary>
        /// Integer ID 10001. As a const it is compiled into callers, so code in other assemblies
        /// keeps the old value until rebuilt.
        /// </summary>
        public const int DefaultBackgroundID = 10001;

        #endregion

        #region 色系統のパラメーター.

        #region まどぴつの色.

        /// <summary>
        /// 何もエフェクトがかかっていない状態の色
        /// </summary>
        public static readonly Color DefaultColor = Color.white;

        /// <summary>
        /// ステータス更新モード中のユニットカードとかそういったのに利用する色
        /// </summary>
        public static readonly Color UnitPlanStatusColor = Color.yellow;

        /// <summary>
        /// 使用不能色.
        /// </summary>
        public static readonly Color GrayoutColor = new Color(0x5A / 255.0f, 0x5A / 255.0f, 0x5A / 255.0f);

        /// <summary>
        /// 強化の色.
        /// </summary>
        public static readonly Color StatusUpColor = new Color(0 / 255.0f, 255 / 255.0f, 81 / 255.0f);

        /// <summary>
        /// アリーナで獲得できるショップアイテム購入可能できる色
        /// </summary>
        public static readonly Color ArenaShopColor = new Color(255 / 255.0f, 58 / 255.0f, 0, 255 / 255.0f);

        /// <summary>
        /// コインで購入できるショップアイテム購入可能できる色
        /// </summary>
        public static readonly Color CoinShopColor = new Color(0, 192 / 255.0f, 255 / 255.0f, 255);

        /// <summary>
        /// タンパクトポインで購入できるショップアイテム購入可能できる色
        /// </summary>
        public static readonly Color EXShopColor = new Color(255 / 255.0f, 222 / 255.0f, 0, 255);

        /// <summary>
        /// ガチャの排出率UPの強さの色
        /// </summary>
        public static readonly Color GachaHighStatusColor = new Color(0, 255 / 255.0f, 129 / 255.0f, 255 / 255.0f);

        /// <summary>
        /// スタミナ超過時のステータス色
        /// </summary>
        public static readonly Color StaminaOverLimitColor = new Color(255 / 255.0f, 160 / 255.0f, 32 / 255.0f);

        /// <summary>
        /// BP上限越えたとき
        /// </summary>
        public static readonly Color BPOverlimitColor = StaminaOverLimitColor; // 今のところ同じ

        /// <summary>
        /// ガチャ割引中のステータス色
        /// </summary>
        public static readonly Color EventDiscountColor = new Color(255 / 255.0f, 160 / 255.0f, 32 / 255.0f);

        /// <summary>
        /// 無料ガチャ時のステータス色
        /// </summary>
        public static readonly Color FreeUnitGachaColor = new Color(167 / 255.0f, 255 / 255.0f, 0);

        /// <summary>
        /// ステータスボーナス
        /// </summary>
        public static readonly Color StatusBonusColor = Color.cyan;

        /// <summary>
        /// 非互換時
        /// </summary>
        public static readonly Color StatusIncompatibleColor = Color.red;

        /// <summary>
        /// ピックアップガチャの排出率上昇中の称号の色
        /// </summary>
        public static readonly Color[] FeatureUnitGachaColors = new Color[] {
            new Color(0, 0, 0, 255 / 255.0f),
            new Color(255 / 255.0f, 255 / 255.0f, 255 / 255.0f, 255 / 255.0f),
            new Color(255 / 255.0f, 232 / 255.0f, 154 / 255.0f, 255 / 255.0f),
            new Color(255 / 255.0f, 164 / 255.0f, 203 / 255.0f, 255 / 255.0f),
            new Color(255 / 255.0f, 8 / 255.0f, 113 / 255.0f, 255 / 255.0f),
            new Color(255 / 255.0f, 8 / 255.0f, 113 / 255.0f, 255 / 255.0f) // 最新も同じ色
        };
        #endregion
        #endregion
        #region BGM.
        /// <summary>
        /// Nested so callers write Constants.BGM.Shop. The values are plain strings, so the
        /// compiler does not catch a misspelled name; it fails only where the name is resolved.
        /// </summary>
        public static class BGM {
            public const string MainTheme01 = "LGW1001_MainTheme01";
            public const string MainTheme02 = "LGW1002_MainTheme02";
            public const string Gasha = "LGW1003_Gasha";
            public const string Shop = "LGW1004_Shop";
        }
        #endregion

        /// <summary>
        /// ロケーション情報
        /// </summary>
        public static string[] LanguageCode = {
            "ja_JP",
            "zh_HK",
            "zh_TW",
            "th_TH"
        };

        /// <summary>
        /// 解放タイミング.
        /// </summary>
        public static readonly Tuple<int, int>[] Unlocks = {
            Tuple.Create(1, 3),
            Tuple.Create(3, 5),
            Tuple.Create(4, 8),
            Tuple.Create(5, 10),
            Tuple.Create(5, 10),
            Tuple.Create(10, 12),
            Tuple.Create(12, 17),
            Tuple.Create(13, 20),
        };

        #region プッシュ情報
        /// <summary>
        /// アリーナポイント全量のプッシュ通知情報
        /// </summary>
        public static readonly Dictionary<string, LocalNotificationMessage> LocalNotificationArenaPointOfFullMessages = new Dictionary<string, LocalNotificationMessage>() {
            { "ja_JP", new LocalNotificationMessage() {
                message = Localization.Get("lbl_log coll_arp") ,title = "LSDG" ,badge = "0", soundFileName = null
            } },
            { "zh_HK", new LocalNotificationMessage() {
                message = Localization.Get("lbl_log coll_arp") ,title = "LSDG" ,badge = "0", soundFileName = null
            } },
            { "zh_TW", new LocalNotificationMessage() {
                message = Localization.Get("lbl_log coll_arp") ,title = "LSDG" ,badge = "0", soundFileName = null
            } },
            { "th_TH", new LocalNotificationMessage() {
                message = Localization.Get("lbl_log coll_arp") ,title = "LSDG" ,badge = "0", soundFileName = null
            } }
        };

        /// <summary>
        /// スタミナ全量のプッシュ通知情報
        /// </summary>
        public static readonly Dictionary<string, LocalNotificationMessage> LocalNotificationStaminaOfFullMessages = new Dictionary<string, LocalNotificationMessage>() {
            { "ja_JP", new LocalNotificationMessage() {
                message = Localization.Get("lbl_log coll_shr") ,title = "LSDG" ,badge = "0", soundFileName = null
            } },
            { "zh_HK", new LocalNotificationMessage() {
                message = Localization.Get("lbl_log coll_shr") ,title = "LSDG" ,badge = "0", soundFileName = null
            } },
            { "zh_TW", new LocalNotificationMessage() {
                message = Localization.Get("lbl_log coll_shr") ,title = "LSDG" ,badge = "0", soundFileName = null
            } },
            { "th_TH", new LocalNotificationMessage() {
                message = Localization.Get("lbl_log coll_shr") ,title = "LSDG" ,badge = "0", soundFileName = null
            } }
        };
        #endregion
    }
}

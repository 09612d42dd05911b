/*
 * Defines what a battle needs from its strategy: the deck, bonus series, texts, BGM, rental unit
 * and speech IDs, then the enemy units, ship, waves and rule built for the scene, and finally the
 * player-side outcome handling. Initialize returns an observable of float values. GetBattleRule
 * takes the waves from GetBattleWaves, an observable current wave index, and both sides' ships and
 * units, so those objects must exist before the rule is built. Win, Lose and Retire each receive
 * the destroyed enemy units and ships and the counts of unit and ship skill executions.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using DRADELOR.Battle.BattleRule;
using UniRx;

namespace DRADELOR.Battle{
	using Model;

	public interface IBattleStrategy {

		// 作戦に使用するデッキ
		UserDeck					Deck			{ get; }

		// 作戦で設定された関係作品ボーナス
		int[]						BonusSeriesID	{ get; }

		// クエスト名
		string 						QuestTitle { get; }

		// 勝敗予告テキスト
		string 						WinLoseText { get; }

		// BGM
		string						BGMCueName		{ get; }

		/// <summary>
		/// Whether a rental unit is offered; RentalUnit supplies that unit.
		/// </summary>
		bool						RentalEnabled	{ get; }

		OtherPlayerUnit				RentalUnit		{ get; }

		// 会話
		int 						StartSpeechID	{ get; }
		int							LastSpeechID	{ get; }
		int							ClearSpeechID	{ get; }

		// ------------------------------------------------------------------
		// 戦闘データ構築
		// ------------------------------------------------------------------
		InBattleUnits				GetInBattleEnemyUnits( Transform parent );
		InBattleShip				GetInBattleEnemyShip( Transform parent );

		IObservable<float>			Initialize();

		DebugEx.Model.Log			GetBattleLog();
		StageType					GetStageType();
		int 						GetBackgroundID();
		BattleWave[]				GetBattleWaves();
		AbstractBattleRule			GetBattleRule( 
										BattleWave[] waves, 
										IReadOnlyReactiveProperty<int> currentWave, 
										InBattleShip inBattleFriendShip,
										InBattleUnits inBattleFriendUnits,
										InBattleShip inBattleEnemyShip,
										InBattleUnits inBattleEnemyUnits );


		// ------------------------------------------------------------------
		// 以下は戦闘開始後の「クエスト」の「プレイヤー」の立場からの報酬処理など
		// ------------------------------------------------------------------
		bool						IsScoreEvaluationEnabled();
		/// <summary>
		/// The score texts are numbered inversely to the medal notes: 3 is Bronze and 1 is Gold.
		/// </summary>
		string						Score3Text { get; }			// Bronze
		string						Score2Text { get; }			// Silver
		string						Score1Text { get; }			// Gold

		float 						GlobalSPIncreaseRate { get; }
		/// <summary>
		/// Runs as a coroutine during battle and receives a cancellation token from the caller.
		/// </summary>
		IEnumerator					InBattleCoroutine(CancellationToken token);
		void						Retire( IEnumerable<EnemyUnit> deadEnemyUnits, IEnumerable<EnemyShip> deadEnemyShips, int msSkillExecCnt, int shipSkillExecCnt );
		void						Win(  
										GameObject goWinAnime, 
										GameObject goBattleResult,
										IEnumerable<EnemyUnit> deadEnemyUnits, 
										IEnumerable<EnemyShip> deadEnemyShips,
										int msSkillExecCnt, 
										int shipSkillExecCnt );
		/// <summary>
		/// Unlike Win and Retire, Lose also receives the WaveResult that ended the battle.
		/// </summary>
		void						Lose( 
										WaveResult				result, 
										GameObject 				goLoseAnime, 
										GameObject				goBattleResult,
										IEnumerable<EnemyUnit> deadEnemyUnits, 
										IEnumerable<EnemyShip> deadEnemyShips,
										int msSkillExecCnt, 
										int shipSkillExecCnt );
	}

}

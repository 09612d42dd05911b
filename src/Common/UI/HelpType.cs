/*
 * Chooses which help page to show: the play guide, the gacha guide, or one of two legal-notice
 * pages.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace DRADELOR.Common.UI {
	public enum HelpType {
		BASIC,					//ゲームプレイガイド
		GACHA,					//ゲームプレイガイド（ガチャ説明）
		SpecifiedCommercialTransactionsLaw,		//特定商取引法ページ
		DisplayBasedOnTheFundSettlementMethod	//資金決済法ページ
	}
}

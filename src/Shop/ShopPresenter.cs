/*
 * Runs the shop screen for the shop kind held in the static shopType. On the first state entry it
 * fetches the shop top data, builds the shop model and fills the currency area, navigator, event
 * header and item list. For the EX shop it also wires a two-step point-exchange popup flow. Item
 * clicks pass sold-out and pilot-limit checks before a purchase confirmation; purchases and
 * refreshes call the API, write the results into LocalUser and reload the items. Popups are
 * created on first use and cached in fields, and every subscription is tied to this object with
 * AddTo.
 */
using System;
using System.Linq;
using DRADELOR.Billing;
using DRADELOR.Model;
using DRADELOR.UI;
using DRADELOR.Event;
using DRADELOR.Shop.UI;
using UniRx;
using UnityEngine;

namespace DRADELOR.Shop {
	public class ShopPresenter : DRADELOR.FSM.StateMonoBehaviour {

		[SerializeField]
		Animator _animator;

		[SerializeField]
		UILabel NextRefreshTimeLabel;

		[SerializeField]
		UILabel NextRefreshTimeLabelEx;

		ShopAnimator shopAnimator;

		[SerializeField]
		LeftCurrencyArea leftCurrencyArea;

		[SerializeField]
		LeftCurrencyArea leftCurrencyAreaEx;

		ItemArea itemArea;

		[SerializeField]
		ItemAreaFinder finder;

		/// <summary>
		/// Static, so the value set before the scene loads decides which item area, animator,
		/// currency area and back destination are used; it defaults to COIN.
		/// </summary>
		public static ShopType shopType = ShopType.COIN;

		[SerializeField]
		NaviCharactorArea navCharactorArea;

		[SerializeField]
		UIButton RefreshBtn;

		[SerializeField]
		UIButton PointExchangeBtn;

		[SerializeField]
		HeaderCurrencyPresenter headerCurrencyPresenter;

		[SerializeField]
		DRADELOR.UI.HeaderNavigation headerNavigation;

		[SerializeField]
		EventHeaderPresenter eventHeaderPresenter;

		/// <summary>
		/// Null until the Shop_Top response arrives; the header title and every refresh path read
		/// it.
		/// </summary>
		DRADELOR.Model.Shop currentShop;
        ShopPurchasePopup purchaseConfirmPopup;
		ShopItemUpdateConfirmPopup shopItemUpdateConfirmPopup;
		DRADELOR.Billing.UI.ShortCoinPopup shortCoinPopup;
		DRADELOR.Billing.UI.ShortDiamondPopup shortDiamondPopup;
		AlertPopup alertShortArenaPointPopup;
        PurchaseResultPopup purchaseResultPopup;
        ExPointChangePopup exPointChangePopup;          // 限界突破用の交換ポップアップ
        ExPointChangeConfirmPopup exPointChangeConfirmPopup;
        AlertPopup soldOutPopup;
        AlertPopup pilotCountOverPopup;

        /// <summary>
        /// Holds the navi text from the first top response so a refresh can put the navigator's
        /// basic comment back to it.
        /// </summary>
        string NavigatorFirstMessage;

		protected override void OnBehaviourStateEnter (DRADELOR.FSM.State from, DRADELOR.FSM.ITransition via)
		{
			base.OnBehaviourStateEnter (from, via);

			// All wiring sits behind this check so that entering the state again does not
			// subscribe the same handlers twice.
			if(isFirstActivation) {

				// Must run before the API call, because the response handler and the refresh flow
				// both use itemArea and shopAnimator.
				itemArea = finder.Find(shopType);
				shopAnimator = new ShopAnimator(shopType, _animator);

				// Shown before the request; Finally hides it whether the request completes or
				// fails.
				Loading.Instance.Show(false);

				API.Shop_Top(shopType).Finally(() => Loading.Instance.Hide()).Subscribe(response => {
                    // The reset cost's resource type comes as a number and is cast to
                    // ResourceType; RefreshItems later uses it to choose which balance to check.
                    currentShop = new DRADELOR.Model.Shop(response.Response.shop_id, response.Response.shop_name,(ResourceType)response.Response.resource_type_reset,response.Response.amount_reset);
					eventHeaderPresenter.SetEvent(response.Response.discount.Select(dto => new ShopEvent(dto)));
                    NavigatorFirstMessage = response.Response.navi_text;

					// The event header is filled every time but shown only when the response
					// carries at least one discount.
					if(response.Response.discount.Any()) {
						eventHeaderPresenter.Show();
					}

					// EX uses its own currency area and refresh-time label; every other shop type
					// uses the plain pair.
					if(shopType != ShopType.EX) {

						leftCurrencyArea.gameObject.SetActive(true);
						leftCurrencyArea.Init(response.Response.shop_name, shopType);
						NextRefreshTimeLabel.text = response.Response.next_reset_time;

					} else {

						leftCurrencyAreaEx.gameObject.SetActive(true);
						leftCurrencyAreaEx.Init(response.Response.shop_name, shopType);
						NextRefreshTimeLabelEx.text = response.Response.next_reset_time;

						// 交換ボタンを押したときの処理
						PointExchangeBtn.OnClickAsObservable().Subscribe(_ =>
						{
							SoundManager.Instance.PlaySE("20006");

							// The candidates are every owned MS and ship whose rarity is 6 or
							// higher. The LINQ query is lazy, so it reads the lists when it is
							// enumerated.
							var planList = LocalUser.Instance.UserMSList.Cast<DRADELOR.Model.Character>()
														.Concat(LocalUser.Instance.UserShipList.Cast<DRADELOR.Model.Character>())
														.Where (cha => cha.Rarity.Value >= 6);
							
							if (exPointChangePopup == null)
							{
								exPointChangePopup = ExPointChangePopup.Create();
								exPointChangePopup.CreateListIcons(planList);
							}

							if (exPointChangeConfirmPopup == null)
							{
								exPointChangeConfirmPopup = ExPointChangeConfirmPopup.Create();
								exPointChangeConfirmPopup.CreateListIcons(planList);
							}

	                        // Icons are updated after each push, so the list reflects the current
	                        // selection state whenever the popup opens.
	                        DRADELOR.UI.UIPopup.Push(exPointChangePopup);
							exPointChangePopup.UpdateIcons();
						}).AddTo(this);

						// Both exchange popups are created here, right after the response arrives,
						// so the subscriptions below have objects to attach to.
						var exPlanList = LocalUser.Instance.UserMSList.Cast<DRADELOR.Model.Character>()
													.Concat(LocalUser.Instance.UserShipList.Cast<DRADELOR.Model.Character>())
													.Where (cha => cha.Rarity.Value >= 6);

						if (exPointChangePopup == null)
						{
							exPointChangePopup = ExPointChangePopup.Create();
							exPointChangePopup.CreateListIcons(exPlanList);
						}

						if (exPointChangeConfirmPopup == null)
						{
							exPointChangeConfirmPopup = ExPointChangeConfirmPopup.Create();
							exPointChangeConfirmPopup.CreateListIcons(exPlanList);
						}

						// ポップアップ内キャンセルボタンを押したときの処理
						exPointChangePopup.OnNegativeClicked.Subscribe(_ =>
						{
							DRADELOR.UI.UIPopup.Pop();
						}).AddTo(this);

                        // 限界突破交換ポップアップ内確定ボタンを押したときの処理
						exPointChangePopup.OnActiveClicked.Subscribe(_ =>
						{
							// The confirm popup's icons are updated and the popup is pushed before
							// it receives the plans selected in the first popup.
							exPointChangeConfirmPopup.UpdateIcons();
							DRADELOR.UI.UIPopup.Push(exPointChangeConfirmPopup);

                            exPointChangeConfirmPopup.SetSelectPlans(exPointChangePopup.GetSelectedPlansList());
						}).AddTo(this);

						// 選択決定ポップアップ内キャンセルボタンを押したときの処理
						exPointChangeConfirmPopup.OnNegativeClicked.Subscribe(_ =>
						{
							DRADELOR.UI.UIPopup.Pop();
						}).AddTo(this);

						// 選択決定ポップアップ確定ボタンを押したときの処理
						exPointChangeConfirmPopup.OnActiveClicked.Do(_ =>
						{
							// The loading indicator is shown before the exchange request starts; Finally
							// hides it whether the request succeeds or fails.
							Loading.Instance.Show(false);
						}).SelectMany(_ => API.Shop_Exchange(exPointChangeConfirmPopup.GetSelectedMsList(), exPointChangeConfirmPopup.GetSelectedShipList()).Finally(() => Loading.Instance.Hide()))
						.Subscribe(r =>
						{
							// 交換終了
							LocalUser.Instance.Update(r.Response.t_user_status);

		                    // After the exchange the MS and ship lists are replaced from the
		                    // response, so the next enumeration of the candidate query sees the
		                    // new state.
		                    LocalUser.Instance.UserMSList.Update(r.Response.t_user_ms);
		                    LocalUser.Instance.UserShipList.Update(r.Response.t_user_ship);

							// ガイドプッシュ
							GuidePush.ShowGuidePush(r.Response.cleared_guidepost);

							// グロースイベント
							DRADELOR.Growthy.Event.MS_PointExchange(exPointChangeConfirmPopup.SelectMSList, exPointChangeConfirmPopup.SelectShipList);

							// PopAll closes the confirm popup and the exchange popup together.
							DRADELOR.UI.UIPopup.PopAll();
						}).AddTo(this);

						// ポイント交換ボタンの位置をうまいことずらす
						itemArea.ObserveEveryValueChanged(s => s.gameObject.activeSelf == true).DistinctUntilChanged().Skip(1).Subscribe(_ =>
						{
							// ObserveEveryValueChanged polls activeSelf each frame.
							// DistinctUntilChanged with Skip(1) drops the starting value, so
							// Reposition runs only when the item area is actually toggled.
							itemArea.Reposition();
						}).AddTo(this);
					}

					navCharactorArea.Init();
                    navCharactorArea.BasicComment.Value = response.Response.navi_text;
					// Each ShopItem keeps the shop id, which PurchaseItem later sends back with
					// the item index.
					var items = response.Response.item_list.Select(dto => new ShopItem(dto, response.Response.shop_id));
					itemArea.LoadItems(items,shopType);

                    shopAnimator.InitializeAnim();
                    headerNavigation.SetTitle(currentShop.ShopName);
                    // Null clicks are filtered out. A sold-out item shows an alert and never
                    // reaches the purchase popup.
                    itemArea.ClickedObservable.Where(item => item != null).Subscribe(item =>
                    {
                        if (item.IsSoldOut.Value)
                        {
                            SoundManager.Instance.PlaySE("20008");
                            DRADELOR.UI.UIPopup.Push(GetSoldOutPopup());
                            return;
                        }
                        // This blocks only a purchase that would push the count above the cap. For
                        // example, with a cap of 100 and 98 pilots, an item of 3 gives 101 and is
                        // refused, while an item of 2 gives exactly 100 and is allowed.
                        if (item.ResourcePair.resource_type == ResourceType.Pilot && Constants.PilotMaxCount <(LocalUser.Instance.UserPilotList.Count + item.ResourcePair.amount))
                        {
                            SoundManager.Instance.PlaySE("20008");
                            DRADELOR.UI.UIPopup.Push(GetPilotCountOverPopup());
                            return;
                        }

                        // The confirmation popup and its four handlers are set up once; later
                        // clicks only swap the item shown.
                        if(purchaseConfirmPopup == null) {
		                    purchaseConfirmPopup = ShopPurchasePopup.Create();
                        purchaseConfirmPopup.OnPurchaseClicked.Subscribe(selectedItem => {
		                        // The popup is popped right after the request starts, without
		                        // waiting for the response.
		                        PurchaseItem(selectedItem, shopType);
		                        DRADELOR.UI.UIPopup.Pop();
							}).AddTo(this);

	                    	purchaseConfirmPopup.OnCoinShopClicked.Subscribe(_ => {
		                        headerCurrencyPresenter.OpenCoinShop();
							}).AddTo(this);
							
							purchaseConfirmPopup.OnDiaShopClicked.Subscribe(_ => {
		                        headerCurrencyPresenter.OpenDiamondShop();
							}).AddTo(this);

	                    	purchaseConfirmPopup.OnNegativeClicked.Subscribe(_ => {
		                        DRADELOR.UI.UIPopup.Pop();
							}).AddTo(this);
						}

                        purchaseConfirmPopup.SetShopItem(item);
                        SoundManager.Instance.PlaySE("20008");
                        DRADELOR.UI.UIPopup.Push(purchaseConfirmPopup);

					}).AddTo(this);

				}).AddTo(this);

            	// The back button returns to the arena, my page or inventory, depending on whether
            	// the shop type is ARENA, COIN or EX.
            	headerNavigation.OnClickedBack.Subscribe(_ => {
					switch(shopType) {
					case ShopType.ARENA:
						LevelManager.Instance.BackToPreviousSceneOrDefault(Scene.Arena, 1);
						break;										
					case ShopType.COIN:
						LevelManager.Instance.BackToPreviousSceneOrDefault(Scene.MyPage, 1);
						break;
					case ShopType.EX:
						LevelManager.Instance.BackToPreviousSceneOrDefault(Scene.Inventory, 1);
						break;
					}
				}).AddTo(this);

				RefreshBtn.OnClickAsObservable().Subscribe(_ => {
					RefreshItems();
				}).AddTo(this);
			}

		}

		/// <summary>
		/// Buys one item and shows the loading indicator while the request runs. On success it
		/// marks the item sold out, updates the navigator text, writes every changed user
		/// collection into LocalUser, fires the guide push and analytics event, and shows the
		/// result popup.
		/// </summary>
		void PurchaseItem(ShopItem item, ShopType shopType) {
			Loading.Instance.Show(false);
			API.Shop_Buy(item.ShopID, item.ItemIndex, item.PaymentResourceType, item.Price)
				.Finally(() => Loading.Instance.Hide())
				.Subscribe(r => {

					item.IsSoldOut.Value = true;
					navCharactorArea.BasicComment.Value = r.Response.navi_text;

					// COIN and EX update the general user status, and ARENA updates only the arena
					// record, where the arena points live.
					switch(shopType) {
					case ShopType.COIN:
						LocalUser.Instance.Update(r.Response.t_user_status);
						break;
					case ShopType.ARENA:
						LocalUser.Instance.UserArena.Update(r.Response.t_user_arena);
						break;
					case ShopType.EX:
						LocalUser.Instance.Update(r.Response.t_user_status);
						break;
					}
                    LocalUser.Instance.UserMSList.Update(r.Response.t_user_ms_list);
                    LocalUser.Instance.UserMSList.Update(r.Response.t_user_ms_skill_list);
                    LocalUser.Instance.UserParts.Update(r.Response.t_user_parts_list);
                    LocalUser.Instance.UserPilotList.Update(r.Response.t_user_pilot_list);
                    LocalUser.Instance.UserPilotList.Update(r.Response.t_user_pilot_skill_list);
					LocalUser.Instance.UserShipList.Update(r.Response.t_user_ship_list);
					LocalUser.Instance.UserItems.Update(r.Response.t_user_item_list);

					GuidePush.ShowGuidePush(r.Response.cleared_guidepost);

					DRADELOR.Growthy.Event.Shop_Buy(item, r.Response);
					
					ShowPurchaseResultPopup(item);

				}).AddTo(this);

		}

        /// <summary>
        /// Created once and cached; its OK button pops only this popup.
        /// </summary>
        private void ShowPurchaseResultPopup(ShopItem item)
        {
            if (purchaseResultPopup == null)
            {
                purchaseResultPopup = PurchaseResultPopup.Create();

                purchaseResultPopup.OnPositiveBtnClicked
                    .Subscribe(_ =>
                    {
                        DRADELOR.UI.UIPopup.Pop();
                    })
                    .AddTo(this);

            }

            purchaseResultPopup.Init(item);
            DRADELOR.UI.UIPopup.Push(purchaseResultPopup);
        }

		DRADELOR.Billing.UI.ShortDiamondPopup GetShortDiamondPopup()
		{
			if (shortDiamondPopup == null)
			{

				// The popup is parented to the camera found by its full hierarchy path under the
				// UI root.
				shortDiamondPopup =
					DRADELOR.Billing.UI.ShortDiamondPopup.Create(
					GameObject.Find("UI Root/Camera").transform);
			}
			return shortDiamondPopup;
		}


		AlertPopup GetAlertShortArenaPointPopup()
		{
			if (alertShortArenaPointPopup == null)
			{
				alertShortArenaPointPopup = AlertPopup.Create()
				.SetMessage(Localization.Get("lbl_junk_notapoint"))
				.SetPositiveLabel("OK");
				

				alertShortArenaPointPopup.OnYes
				                         .Subscribe(_ => {
					// PopAll, not Pop, so dismissing this alert also closes the refresh
					// confirmation underneath it.
					DRADELOR.UI.UIPopup.PopAll();
				})
				                                 .AddTo(this);
			}
			return alertShortArenaPointPopup;
		}

        AlertPopup GetSoldOutPopup()
        {
            if (soldOutPopup == null)
            {
                // Dismissing this alert pops only itself and returns to the shop list.
                soldOutPopup = AlertPopup.Create()
                .SetMessage(Localization.Get("lbl_shop_soldout"))
                .SetPositiveLabel("OK");

                soldOutPopup.OnYes.Subscribe(_ =>
                {
                    DRADELOR.UI.UIPopup.Pop();
                }).AddTo(this);
            }
            return soldOutPopup;
        }
        /// <summary>
        /// The message is filled with the same PilotMaxCount limit used in the purchase check.
        /// </summary>
        AlertPopup GetPilotCountOverPopup()
        {
            if (pilotCountOverPopup == null)
            {
                pilotCountOverPopup = AlertPopup.Create()
                    .SetMessage(string.Format(Localization.Get("lbl_junk_maxpilot"), Constants.PilotMaxCount))
                    .SetPositiveLabel("OK");

                pilotCountOverPopup.OnYes.Subscribe(_ =>
                {
                    DRADELOR.UI.UIPopup.Pop();
                }).AddTo(this);
            }
            return pilotCountOverPopup;
        }
		/// <summary>
		/// The confirmation is built once, with the reset cost read from currentShop at that
		/// moment. On confirm, a diamond cost goes through CanConsume and an arena-point cost is
		/// compared directly: with a cost of 50, 49 points shows the alert and 50 continues. Other
		/// resource types have no local check. The popup is then popped, and the animator coroutine
		/// receives the reset request and a reposition callback.
		/// </summary>
		void RefreshItems()
		{
			if (shopItemUpdateConfirmPopup == null)
			{
				shopItemUpdateConfirmPopup = ShopItemUpdateConfirmPopup.Create(currentShop.ResetResourceType, currentShop.AmountReset);

				shopItemUpdateConfirmPopup.OnPositiveClicked
				                          .Subscribe(_ =>
				{
                    if (currentShop.ResetResourceType == ResourceType.Diamond && !LocalUser.Instance.Diamond.CanConsume(currentShop.AmountReset))
					{
						DRADELOR.UI.UIPopup.Push(GetShortDiamondPopup());
						return;
					}

                    if(currentShop.ResetResourceType == ResourceType.ArenaPoint && LocalUser.Instance.UserArena.ArenaPoint.Value < currentShop.AmountReset) {
						DRADELOR.UI.UIPopup.Push(GetAlertShortArenaPointPopup());
						return;
					}
					DRADELOR.UI.UIPopup.Pop();

                        StartCoroutine(shopAnimator.KickUpdateItems( () => 
						{
										

	                        API.Shop_Reset(currentShop.ShopId, currentShop.ResetResourceType, currentShop.AmountReset)
						    .Subscribe(r => {
						  	GuidePush.ShowGuidePush(r.Response.cleared_guidepost);
							// The finish comment takes the new navi text, and the basic comment
							// goes back to the text from the first top response.
							navCharactorArea.LoadFinishComment.Value = r.Response.navi_text;
							navCharactorArea.BasicComment.Value = NavigatorFirstMessage;

						  	switch(shopType) {
								case ShopType.COIN:
									LocalUser.Instance.Update(r.Response.t_user_status);
									break;
								case ShopType.ARENA:
									LocalUser.Instance.UserArena.Update(r.Response.t_user_arena);
									break;
								case ShopType.EX:
									LocalUser.Instance.Update(r.Response.t_user_status);
									break;
							}

							// The item list is rebuilt with the cached shop id, because the reset
							// response is not read for one.
							var items = r.Response.item_list.Select(dto => new ShopItem(dto, currentShop.ShopId));
							itemArea.LoadItems(items,shopType);

							DRADELOR.Growthy.Event.Shop_Reset(currentShop.ResetResourceType, currentShop.AmountReset);

						}).AddTo(this);


						}, ()=>{
                            
							itemArea.Reposition();



						}));
				}).AddTo(this);
			}
			// Pushed on every refresh click, whether the popup was just created or taken from the
			// cache.
			DRADELOR.UI.UIPopup.Push(shopItemUpdateConfirmPopup);
		}
	}
}

public static class ShopTypeExtension
{
	/// <summary>
	/// Every case only breaks, so the result is "{0}" for any shop type.
	/// </summary>
	public static string GetDisplayResourceFormat(this DRADELOR.ShopType shopType)
	{
		switch (shopType)
		{
			case DRADELOR.ShopType.COIN:
				break;
			case DRADELOR.ShopType.EVENT:
				break;
			case DRADELOR.ShopType.ARENA:
				break;
			case DRADELOR.ShopType.EX:
				break;
		}

		return "{0}";
	}
}

/*
 * Lays shop items out as pages of six cells under one grid and turns all their clicks into one
 * stream of ShopItem values. LoadItems clears the old pages, builds the new pages and cells, and
 * stores the cells in cache. ClickedObservable follows cache with Switch, so it listens only to
 * the latest set of cells. Reposition needs pages, so it runs only after LoadItems has built them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using DRADELOR.Model;
using System;
using System.Linq;
using UniRx;

namespace DRADELOR.Shop {
   public class ItemArea : MonoBehaviour {
      private IObservable<ShopItem> clickStream;

      ReactiveProperty<ItemCell[]> cache = new ReactiveProperty<ItemCell[]>();

      /// <summary>
      /// ページを跨いで全アイテムの親になるグリッド
      /// </summary>
      [SerializeField]
      UIGrid grid;

      /// <summary>
      /// 開いているページ配列
      /// </summary>
      UIGrid[] pages;

      private void Awake() {
         // Ties the property's lifetime to this component, so the click pipeline ends when the
         // component is destroyed.
         cache.AddTo(this);
      }

      public IObservable<ShopItem> ClickedObservable {
         get {
            if (clickStream == null) {
               // Switch drops the subscriptions to the previous cells whenever cache changes. A
               // null value, set by Clean, maps to Never, so no clicks flow between loads.
               clickStream = cache
                  .Select(cells =>
                           cells == null
                              ? Observable.Never<ItemCell>()
                              : Observable.Merge(
                                 cells.Select(cell => cell.OnClickAsObservable.Select(_ => cell))
                              )
                        )
                  .Switch()
                  .Select(cell =>
                           cell.item
                        );
            }
            return clickStream;
         }
      }


      /// <summary>
      /// アイテムを表示
      /// </summary>
      public void LoadItems(IEnumerable<ShopItem> items, ShopType shopType) {
         Clean();

         // items is enumerated twice, by Count here and by Select below, so it must yield the same
         // sequence both times. For example, 14 items give CeilToInt(2.33) = 3 pages, and item 13
         // goes to page FloorToInt(2.17) = 2.
         pages = Enumerable
                    .Range(0, Mathf.CeilToInt(items.Count() / 6f))   // 全部で何ページ必要か
                    .Select(i => CreateAndSetupPage(grid.transform))
                    .ToArray();
         
         cache.Value = items
                        .Select((item, i) => {
                           var cell = ItemCell.Create(item, shopType);
                           cell.transform.SetParent(pages[Mathf.FloorToInt(i / 6f)].transform, false);// 6個に1ページ
                           cell.transform.localScale = Vector3.one;
                           return cell;
                        })
                        .ToArray();
         Reposition(); // 表示がずれるので、絶対に呼ぶ
      }

      private UIGrid CreateAndSetupPage(Transform parentTr) {
         var pageObj = GameObject.Instantiate(Assets.Load<GameObject>("Prefabs/UI/Shop/ShopItemPage"));
         pageObj.transform.SetParent(parentTr, false);
         pageObj.transform.localScale = Vector3.one;
         return pageObj.GetComponent<UIGrid>();
      }

      /// <summary>
      /// 再配置を要求
      /// </summary>
      public void Reposition() {
         foreach (var page in pages)
            page.repositionNow = true;
         grid.repositionNow = true;
      }

      /// <summary>
      /// 取り扱いリストをクリーンにする
      /// </summary>
      private void Clean() {
         // On the first load pages is still null, so this return keeps the loop from running over
         // it. Destroying a page also removes the cells parented to it.
         if (cache.Value == null) return;
         foreach (var page in pages) {
            GameObject.Destroy(page.gameObject);
         }
         cache.Value = null;
      }
   }
}

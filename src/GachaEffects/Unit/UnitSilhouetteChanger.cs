/*
 * Plays the silhouette part of a gacha reveal. Init gives each drawn unit a silhouette colour by
 * its rarity and prepares its cameras in BlackMS. It then polls the animator every frame, and each
 * change of Move10Time shows the next unit in draw order, with count marking its position. When
 * SilhouetteAnimFinished turns true, IsFinished is raised and BlackMS's cameras are destroyed one
 * second later.
 */
using System.Collections.Generic;
using System.Linq;
using DRADELOR.Master;
using UniRx;
using UnityEngine;

namespace DRADELOR.GachaEffects.Unit
{
	/// <summary>
	/// ユニットの演出を任せて、シルエットに変化させる。
	/// </summary>
	public class UnitSilhouetteChanger : MonoBehaviour
	{
		[SerializeField] Animator animator;
		[SerializeField] BlackMS blackMS;
		/// <summary>
		/// Each drawn unit's ID with its silhouette colour, in draw order.
		/// </summary>
		List<UnitWithColor> unitColors = new List<UnitWithColor>();

		public ReactiveProperty<bool> IsFinished;

		/// <summary>
		/// Index in resultUnits of the next unit to show. It rises only when that unit is found in
		/// unitColors.
		/// </summary>
		int count;

		void Awake()
		{
			this.IsFinished = new ReactiveProperty<bool>(false).AddTo(this);
		}
			
		/// <summary>
		/// 初期化する。
		/// </summary>
		/// <param name="resultUnits">ガシャの結果に含まれているユニットのID</param>
		public void Init(IEnumerable<MS> resultUnits)
		{
			// 色を決める
			foreach (var element in resultUnits)
			{
				// BlackMS is given the same colour for that unit's silhouette camera.
				var u = new UnitWithColor(element.ms_id, RareSilhouetteColorBuilder.GetColorByRarity(element.rarity));
				this.unitColors.Add(u);
				blackMS.Init(element, u.color);
			}

			// 演出に合わせてユニットを切り替える
			var move10Times = Observable
						.EveryUpdate()
						.Select(_ => this.animator.GetInteger("Move10Time"));
			// With more than one unit, the first reading is skipped, so only later changes switch
			// units. For example, with three units and readings 0, 1, 2, 3, the units are shown at
			// 1, 2 and 3. With a single unit, the first reading shows it.
			move10Times.DistinctUntilChanged().Skip(resultUnits.Count() > 1 ? 1 : 0).Subscribe(time => {
			                                                                        {
				                                                                        var unit = resultUnits.ElementAtOrDefault(count);
				                                                                        // Finds the unit at count again by ID to reach its
				                                                                        // cached cameras.
				                                                                        var u = unitColors.FirstOrDefault(q => q.unitId == unit.ms_id);
				                                                                        if (u != null)
				                                                                        {
															        						blackMS.SetMsById(u.unitId);
															        						count++;
				                                                                        }
			                                                                        }
			                                                                   }).AddTo(this);

			// 演出が終わったら、本表示に切り替えるアニメーションを再生させて、UnitをDestroyする。
			Observable
				.EveryUpdate()
				.Select(_ => this.animator.GetBool("SilhouetteAnimFinished"))
				.DistinctUntilChanged()
				.Where(flag => flag == true)
				.Subscribe(_ => {
				           	// This fires once each time the flag turns true, so IsFinished is
				           	// set and DestroyUnits is started once.
				           	this.IsFinished.Value = true;
				           	StartCoroutine(this.DestroyUnits());
				           }).AddTo(this);
		}

		IEnumerator<WaitForSeconds> DestroyUnits()
		{
			// The wait gives the switch animation a second before BlackMS tears down its cameras.
			yield return new WaitForSeconds(1.0f);
			blackMS.destroyUnits();
		}
	}
}

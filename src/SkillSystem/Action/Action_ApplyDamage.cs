/*
 * Resolves a damaging skill hit on the character carried by the triggering GameObject. It raises
 * passive attack events and rolls hit against dodge, treating damage immunity as a miss. It then
 * builds damage from attack, pilot, skill and defense stats with random spread, critical, rate,
 * abnormal-state and berserk multipliers. The damage goes to the target, and an attacking unit
 * gets SP back. Berserk is decided once in OnSkillInit from the user's HP at that moment. OnHit
 * fires after a landed hit, or for a GameObject with no character; never after a miss or for a
 * rental unit.
 */
using System;
using System.Linq;
using DG.Tweening;
using UniRx;
using UniRx.Triggers;
using DRADELOR.Battle;
using UnityEngine;
using Model = DRADELOR.Model;

namespace DRADELOR.SkillSystem.Action
{
    [AddComponentMenu("SkillSystem/Action/Action_ApplyDamage")]
    public class Action_ApplyDamage : ActionBase
    {
        [SerializeField, Tooltip("スキル攻撃力")]
        Value skillAttack;
        [Tooltip("武器タイプ")]
        [SerializeField]
        WeaponType weaponType = WeaponType.Bullet;
        [Tooltip("ダメージ倍率")]
        [SerializeField, Range(0, 1)]
        float rate = 1;
        [SerializeField, Tooltip("距離タイプ")]
        RangeType rangeType = RangeType.Short;
        [Tooltip("状態異常追撃倍率(千分率)")]
        [SerializeField]
        Value additionalDamageRate = Value.value_2;
        [SerializeField, Tooltip("敵の防御力を無視するかどうか")]
        bool ignoreDefense = false;
        [Tooltip("対象が特定の状態異常だった場合、最終ダメージに倍率をかける")]
        [SerializeField]
        AbnormalState[] additionalDamageConditions;
        [SerializeField, Tooltip("バーサク(指定HP%以下の場合最終ダメージに倍率をかける)効果を使うかどうか")]
        bool useBerserk;
        [SerializeField, Tooltip("バーサク発動HP割合")]
        Value berserkBorderHPRate = Value.value_3;
        [SerializeField, Tooltip("バーサク時攻撃倍率")]
        Value berserkDamageRate = Value.value_4;
        /// <summary>
        /// Set only in OnSkillInit, so HP changing during the skill does not turn berserk on or
        /// off.
        /// </summary>
        bool enableBerserk;

        /// <summary>
        /// Only the lines below emit on this subject.
        /// </summary>
        Subject<GameObject> onHit = new Subject<GameObject>();

        public override Type ValueType
        {
            get { return typeof(GameObject); }
        }

        public IObservable<GameObject> OnHit { get { return onHit.AsObservable(); } }

        public override void OnSkillInit(Skill skill)
        {
            base.OnSkillInit(skill);

            enableBerserk = false;
            if(useBerserk == false)
            {
                return;
            }
            var user = skill.User;
            if(user == null)
            {
                return;
            }
            // The border is per-mille of max HP. Example: MaxHp 1000 and border 300 give borderHP
            // 300, so berserk is on at HP 300 or less.
            int borderHP = Mathf.RoundToInt(user.Status.MaxHp.Value * (berserkBorderHPRate.GetValueFrom(skill.Model) / 1000f));
            if(user.Status.HP.Value <= borderHP)
            {
                enableBerserk = true;
            }
        }

        protected override void OnTriggered(object value)
        {
            if(value == null)
            {
                return;
            }
            var target = value as GameObject;
            if(target == null)
            {
                Debug.LogError("このActionはこのTriggerに適していません");
                return;
            }
            var targetUnit = target.GetComponent<DRADELOR.Battle.BattleCharacter>();
            if(targetUnit != null)
            {
                // Rental units are skipped entirely: no events, no damage and no OnHit.
                if(targetUnit is DRADELOR.Battle.RentalBattleUnit)
                {
                    return;
                }
                #region 命中判定
                // 自分の命中、スキルユーザーの操縦士命中を加算し、相手の回避、敵回避を引いた値に、補正無しの場合98%命中補正値
                var attacker = skill.User;
                #region パッシブスキル(攻撃、被攻撃)イベント発動
                // Attack events are raised before the hit roll, so they also fire when the attack
                // misses.
                Battle.PassiveSkillManager.Instance.RaiseEvent(PassiveSkillEvent.OnAttack, attacker, new[] { targetUnit });
                Battle.PassiveSkillManager.Instance.RaiseEvent(PassiveSkillEvent.OnAttacked, targetUnit, new[] { attacker });
                #endregion
                float atkHit = attacker.Status.Hit.Value;
                // Pilot stats count only when the character is a BattleUnit; otherwise they add 0.
                float atkPilotHit = (attacker as DRADELOR.Battle.BattleUnit) != null? (attacker as DRADELOR.Battle.BattleUnit).Status.Status.Pilot.Value.Hit.Value : 0;
                float tgtDodge = targetUnit.Status.Dodge.Value;
                float tgtPilotDodge = (targetUnit as DRADELOR.Battle.BattleUnit) != null? (targetUnit as DRADELOR.Battle.BattleUnit).Status.Status.Pilot.Value.Dodge.Value : 0;
                // Example: hit 100 with pilot hit 0 gives sqrt(100)=10 and 10^1.3≈19.95. Dodge 100
                // with pilot dodge 0 gives 10^1.4≈25.12. So hitRate≈98+19.95-25.12≈92.8. A hitRate
                // of 100 or more always hits, and 0 or less almost never does.
                float hitRate = 98 + Mathf.Pow(Mathf.Sqrt(atkHit * (1 + (atkPilotHit / 250f))), 1.3f) - Mathf.Pow(Mathf.Sqrt(tgtDodge * (1 + (tgtPilotDodge / 250f))), 1.4f);
                bool hit = UnityEngine.Random.Range(0, 100.0f) <= hitRate;
                #region 被ダメージ無効化状態の場合
                // A hit blocked by damage immunity is downgraded to a miss, so the dodge events
                // below fire for it.
                if(hit == true && !targetUnit.Status.AbnormalState.CanApplyDamage())
                {
                    // 被ダメージ無効
                    hit = false;
                }
                #endregion
                if(!hit) {
                    #region パッシブスキル(回避、被回避)イベント発動
                    Battle.PassiveSkillManager.Instance.RaiseEvent(PassiveSkillEvent.OnDodged, attacker, new[] { targetUnit });
                    Battle.PassiveSkillManager.Instance.RaiseEvent(PassiveSkillEvent.OnDodge, targetUnit, new[] { attacker });
                    #endregion
                    // 0ダメ表示要求
                    targetUnit.RequestApplyDamage(skill.User, 0, hit, false, weaponType);
                    // The miss path ends here, before any SP gain or OnHit.
                    return;
                }
                #endregion

                #region 攻撃側
                // Single throws when the user's skill list has no entry, or more than one entry,
                // with this SkillID.
                Model.CharacterSkill skillModel = skill.User.Status.Status.CharacterSkillList.Single(s => s.SkillID == skill.SkillID);
                // スキル攻撃力（補正）
                float skillAtkRate = skillAttack.GetValueFrom(skillModel);
                // （武器タイプが射撃なら攻撃者の射撃武装攻撃、それ以外ならこのスキルを発動したスキル保持者のビーム武装攻撃
                float atkValue = weaponType != WeaponType.Bullet ? skill.User.Status.AttackBeam.Value : attacker.Status.AttackBullet.Value;
                // 攻撃者が操縦士付きの場合、近距離なら格闘、それ以外なら射撃
                float atkPilotValue = (attacker as DRADELOR.Battle.BattleUnit) != null? (rangeType == RangeType.Short ? (attacker as DRADELOR.Battle.BattleUnit).Status.Status.Pilot.Value.Fight.Value : (attacker as DRADELOR.Battle.BattleUnit).Status.Status.Pilot.Value.Fire.Value) : 0f;
                // 特殊攻撃力（SKillSpecialTypeがSpecialSkillなら、攻撃者の操縦士の特殊技能）
                float specialAttackValue = skillModel.SpecialType == SkillSpecialType.SpecialSkill? ((attacker as DRADELOR.Battle.BattleUnit) != null? (attacker as DRADELOR.Battle.BattleUnit).Status.Status.Pilot.Value.Special.Value : 0f): 0f;
                #endregion
                #region 敵側
                // 防御（武器タイプ次第で、射撃防御かビーム防御で差が出る）
                // （ただし敵の防御力を無視する場合は1）
                float defense = ignoreDefense? 1 : (weaponType != WeaponType.Bullet? targetUnit.Status.DefenesBeam.Value : targetUnit.Status.DefenseBullet.Value);
                #endregion

                // ダメージ量の計算
                float damage = BattleUtil.CalcDamage(atkValue, atkPilotValue, skillAtkRate, specialAttackValue, defense)
                               * UnityEngine.Random.Range(0.95f, 1.05f);

                // クリティカル発動させるかどうか
                // （攻撃者のクリティカル率）
                bool critical = UnityEngine.Random.Range(0, 1000f) <= attacker.Status.Critical.Value;
                // クリティカルなら1.5 + 攻撃者のクリティカルダメージ修正÷250
                float criticalRate = critical ? 1.5f + (attacker.Status.CriticalDamage.Value / 250f) : 1;
                // （ダメージを修正値分加算）
                damage *= criticalRate;

                // 設定したダメージレートを乗算
                damage *= rate;

                #region 状態異常での追撃
                // 対象の状態異常が設定した状態異常だった場合、最終ダメージに倍率をかける
                if(additionalDamageConditions != null && additionalDamageConditions.Any(state => targetUnit.Status.AbnormalState.Is(state)))
                {
                    // Per-mille multiplier applied once, however many conditions match. For
                    // example 1500 gives damage ×1.5, 1000 leaves it unchanged, and anything below
                    // 1000 lowers damage.
                    damage *= additionalDamageRate.GetValueFrom(skill.Model) / 1000f;
                }
                #endregion

                #region バーサク(指定HP%以下の場合最終ダメージに倍率をかける)
                // バーサクフラグが立っている場合倍率を乗算
                if(enableBerserk)
                {
                    // Same per-mille scaling: a berserk rate of 2000 doubles the damage computed
                    // so far.
                    damage *= berserkDamageRate.GetValueFrom(skill.Model) / 1000f;
                }
                #endregion

                // Roundで丸めた値にして、与えるダメージ量とする
                int damageValue = Mathf.RoundToInt(damage);
                #region ダメージ送信(ステータス操作)
                // 対象へダメージ
                bool shield = targetUnit.RequestApplyDamage(skill.User, damageValue, hit, critical, weaponType);
                #endregion
                #region 自身がキャラクターなら、SP回復
                // 自身がキャラクターであり、且つ状態異常チェック
                if((attacker as DRADELOR.Battle.BattleUnit) != null && attacker.Status.AbnormalState.CanIncreaseSP())
                {
                    // SP回復
                    float divReceiveDamage = shield ? 250f : 1000f;
                    // Uses the unrounded damage. Example: inflation 10, damage 2000 and no shield
                    // give 10+2=12; RecoveryEnergy 1000 scales by 1, so 12 SP. With a shield the
                    // divisor is 250, giving 10+8=18. RecoveryEnergy is truncated to int before
                    // dividing.
                    int sp = Mathf.CeilToInt((skill.GetEnergyInflation() + (damage / divReceiveDamage)) * ((int)attacker.Status.Status.RecoveryEnergy.Value / 1000f));
                    (attacker as DRADELOR.Battle.BattleUnit).Status.AddSp(sp);
                }
                #endregion

                // Emitted only after damage has been sent to the target.
                onHit.OnNext(target);
            }
            else
            {
                // A GameObject without a BattleCharacter skips all damage logic but still emits
                // OnHit.
                onHit.OnNext(target);
            }
        }

        public override void Revert() { }

        public override string CheckSkillComponent()
        {
            if(this.trigger == null)
            {
                return this.gameObject.name + ", Action_ApplyDamage に トリガー が設定されてない\n";
            }

            return string.Empty;
        }

        public override void ExportCSV(ref string[] csvFile)
        {
            // If an earlier entry already left "/)" on the row, this rate is inserted before it.
            // For example "Attack (Bullet/1/) " becomes "Attack (Bullet/1/0.5/) ", and this
            // action's weapon type is not written.
            if(csvFile[(int)this.skillAttack + 1].Contains("/)"))
            {
                csvFile[(int)this.skillAttack + 1] = csvFile[(int)this.skillAttack + 1].Replace("/)", ("/" + this.rate + "/)"));
            }
            else
            {
                csvFile[(int)this.skillAttack + 1] += "Attack (" + this.weaponType + "/" + this.rate + "/) ";
            }
            if(additionalDamageConditions != null && 0 < additionalDamageConditions.Length)
            {
                // 状態異常の名前列挙
                string conditionNames = additionalDamageConditions.Aggregate(string.Empty, (sum, state) => (sum += string.Format("{0}/", state))).Trim('/');
                // Assigns rather than appends, replacing the row. Conditions A and B give "Attack
                // Rate (for A/B)"; Trim drops the trailing slash.
                csvFile[(int)this.additionalDamageRate + 1] = string.Format("Attack Rate (for {0})", conditionNames);
            }
            #region バーサク(指定HP%以下の場合最終ダメージに倍率をかける)
            if(this.useBerserk)
            {
                // Both berserk rows are overwritten, not appended.
                csvFile[(int)this.berserkBorderHPRate + 1] = "Attack Berserk Border Rate";
                csvFile[(int)this.berserkDamageRate + 1] = "Attack Berserk Rate";
            }
            #endregion
        }

    }

}

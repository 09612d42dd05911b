/*
 * Shows one featured gacha unit at a time: Set fills the name, type, special-skill and
 * maximum-rarity stat labels, shows a cached UIRawUnit for the unit, and starts StartAnimation.
 * StartAnimation triggers the rarity's Animator, waits for the unit's MSAnimator, then replays
 * either a unit animation through KickUnitAnim or a cached Skill through StartSkill, once at the
 * start and then every six seconds. The fields prevRawUnit, prevEffectAnimator, currentAnimation
 * and disposable carry the last call's unit, effect, coroutine and repeat loop, so later calls to
 * Set, Hide or OnDestroy can hide, stop or dispose them.
 */
using UnityEngine;
using UniRx;
using DRADELOR.Model;
using DRADELOR.Common.UI;
using System.Collections;
using System;
using System.Collections.Generic;
using DRADELOR.Master;
using System.Linq;
using DRADELOR.SkillSystem;
using DRADELOR;
using Unity.Linq;

namespace DRADELOR.Gacha
{
    public class HighlightUnit : MonoBehaviour
    {
        const int IntervalSecond = 3;

        public ReactiveProperty<FeaturedResource> Current;

        /// <summary>
        /// Local position under unitParent given to each UIRawUnit when it is first created; cached
        /// units keep theirs.
        /// </summary>
        Vector3 unitInitialPosition = new Vector3(150, -270, 0);

		[SerializeField]
		UILabel UnitName;

        [SerializeField]
        UITexture UnitTexture;

        [SerializeField]
        GachaMSRariy rarity;

        [SerializeField]
        CharacterTypes unitType;

		[SerializeField]
		UILabel UnitSpecialSkillName;

		[SerializeField]
		UILabel UnitSpecialSkillDescription;

		[SerializeField] 
		UILabel LvLabel;

		[SerializeField] 
		UILabel HpLabel;

		[SerializeField]
		UILabel Power;

		[SerializeField]
		UILabel Deffence;

		[SerializeField]
		Animator[] animators;
        /// <summary>
        /// Rarity animator that last received Appear; Hide and the next StartAnimation send it
        /// DisAppear, and Hide also clears it.
        /// </summary>
        Animator prevEffectAnimator;

        /// <summary>
        /// One UIRawUnit per unit ms_id, created on its first Set and kept; switching units only
        /// toggles alpha.
        /// </summary>
        Dictionary<int, UIRawUnit> unitCache;
        /// <summary>
        /// Instantiated Skill objects keyed by unit ms_id, then by skill_id, so each pair is loaded
        /// and instantiated once.
        /// </summary>
        Dictionary<int, Dictionary<int, Skill>> skillCache;

        void Awake()
        {
            unitCache = new Dictionary<int, UIRawUnit>();
            skillCache = new Dictionary<int, Dictionary<int, Skill>>();
        }

        /// <summary>
        /// The six-second replay subscription of the shown unit; null when nothing repeats.
        /// </summary>
        IDisposable disposable;

        [SerializeField] GameObject unitContainer;
        [SerializeField] Transform unitParent;
        [SerializeField] GameObject skillEnemyPosition;
        public void Show()
        {
            unitContainer.gameObject.SetActive(true);
        }

        public void Hide()
        {
            unitContainer.gameObject.SetActive(false);

            // Sending DisAppear and clearing the field means the next StartAnimation has no effect
            // left to dismiss.
            if(prevEffectAnimator != null)
            {
                prevEffectAnimator.SetTrigger("DisAppear");
                prevEffectAnimator = null;
            }

            if (disposable != null)
            {
                // Stops the replay loop so no unit animation or skill fires while hidden.
                disposable.Dispose();
                disposable = null;
            }
        }

        /// <summary>
        /// Unit shown by the last Set; the next Set fades it to zero alpha, and StartSkill waits
        /// for its object.
        /// </summary>
        UIRawUnit prevRawUnit;
        /// <summary>
        /// Enumerator of the running StartAnimation, kept so the next Set can stop it.
        /// </summary>
        IEnumerator currentAnimation;
        public void Set(FeaturedResource feature)
        {
            var unit = feature.GetFeatureUnit.Unit;

			UnitName.text = unit.name;
            unitType.Init(unit.ms_type);

            // Single throws unless the unit's skills hold exactly one SpecialSkill entry; the
            // description shown is for that skill's max level.
            var skillModel = MSSkill.GetsByMSID(unit.ms_id).Single(a => a.special_type == DRADELOR.SkillSystem.SkillSpecialType.SpecialSkill);
			var specialSkill = MSSkillEffect.Get(unit.ms_id, skillModel.skill_id, 1);

            UnitSpecialSkillName.text = skillModel.name;
            UnitSpecialSkillDescription.text = skillModel.GetDescription(skillModel.GetMaxLv());

            if (prevRawUnit != null)
            {
                prevRawUnit.alpha = 0f;
            }

            UIRawUnit rawUnit = null;

            // On a cache miss, a 180 by 180 UIRawUnit is built under unitParent with Inverse on
            // and MSID set to the unit; later Sets of the same ms_id reuse it and only set alpha.
            if (!unitCache.TryGetValue(unit.ms_id, out rawUnit))
            {
                var go = new GameObject("UIRawUnit");
                go.transform.SetParent(unitParent, false);
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = unitInitialPosition;

                rawUnit = go.AddComponent<UIRawUnit>();

                rawUnit.depth = 0;
                rawUnit.width = 180;
                rawUnit.height = 180;

                rawUnit.Inverse.Value = true;
                rawUnit.MSID.Value = unit.ms_id;

                unitCache.Add(unit.ms_id, rawUnit);
            }

            rawUnit.alpha = 1f;
            prevRawUnit = rawUnit;

            if (feature.GetFeatureUnit.UseSkillEffect)
            {
                // Both the unit key and the skill_id key must exist; a unit cached with another
                // skill still loads this one.
                var isHit = skillCache.ContainsKey(unit.ms_id) && skillCache[unit.ms_id].ContainsKey(feature.GetFeatureUnit.skill.skill_id);
                if (!isHit)
                {
	                // The prefab is loaded from the asset bundle under PrefabSkill/ plus the
	                // skill's prefab_name, and is instantiated once per unit and skill pair.
	                var SkillPrefabSrc =
	                    Assets.LoadFromAssetBundle<GameObject>(
	                        string.Format("PrefabSkill/{0}", feature.GetFeatureUnit.skill.prefab_name), null);
	                var skillObj = Instantiate(SkillPrefabSrc);
	                skillObj.SetActive(true);
	                var skill = skillObj.GetComponent<Skill>();

                    foreach(var renderer in skill.gameObject.GetComponentsInChildren<Renderer>())
                    {
                        // Lifts each active renderer by 3000 at creation; StartSkill's check later
                        // finds these at 3000 or above and leaves them alone.
                        renderer.material.renderQueue += 3000;
                    }

                    // A unit's first skill creates its inner dictionary; later skills are added to
                    // that dictionary.
                    if (!skillCache.ContainsKey(unit.ms_id))
                    {
                        var skillsById = new Dictionary<int, Skill>();
                        skillsById.Add(feature.GetFeatureUnit.skill.skill_id, skill);

                        skillCache.Add(unit.ms_id, skillsById);
                    }
                    else
                    {
                        skillCache[unit.ms_id].Add(feature.GetFeatureUnit.skill.skill_id, skill);
                    }
                }
            }

            // Stats are shown for the maximum rarity's row at its max level, e.g. max_lv from that row
            // becomes the Lv label.
            var maxRarityRow = MSRarity.Get(Constants.MSMaxRarity);

            var maxLv = maxRarityRow.max_lv;
            // Floor drops the fraction, e.g. a base HP of 1234.7 is shown as 1234.
            var maxHp = Math.Floor(DRADELOR.Model.Unit.CalcMaxHPBase(unit, Constants.MSMaxRarity, maxLv, Constants.MSMaxGrade));
            // HP above HigherStatusBoundaryHP gets the highlight colour; any other HP gets the plain
            // colour back.
            if (maxHp > Constants.HigherStatusBoundaryHP)
            {
                // The label and its parent both get the colour, so the whole HP row changes
                // together.
                HpLabel.GetComponent<UIAnimatableColor>().color = Constants.GachaHighStatusColor;
                HpLabel.transform.parent.GetComponent<UIAnimatableColor>().color = Constants.GachaHighStatusColor;
            }
            else
            {
                HpLabel.GetComponent<UIAnimatableColor>().color = Color.white;
                HpLabel.transform.parent.GetComponent<UIAnimatableColor>().color = Color.white;
            }

            LvLabel.text = maxLv.ToString();
            HpLabel.text = maxHp.ToString();

            var maxPower = unit.GetAllMaxAttack();
            Power.text = maxPower.ToString();
            // Attack and defence go through ChangeHighStatusColor, which compares them against
            // HigherStatusBoundaryValue instead of the HP boundary.
            ChangeHighStatusColor(Power, maxPower);

            var maxDefence = unit.GetAllMaxDefense();
            Deffence.text = maxDefence.ToString();
            ChangeHighStatusColor(Deffence, maxDefence);
            
            // A previous unit's preview may still wait for its animator; it is stopped so it
            // never starts repeating.
            if (currentAnimation != null)
            {
                StopCoroutine(currentAnimation);
            }

            // The skill is looked up again here; the block above has already cached the pair
            // whenever UseSkillEffect holds.
            if (feature.GetFeatureUnit.UseSkillEffect)
            {
                var skill = skillCache[unit.ms_id][feature.GetFeatureUnit.skill.skill_id];
                // Storing the enumerator before starting it lets StopCoroutine on the next Set
                // find this same instance.
                StartCoroutine(currentAnimation = StartAnimation(feature, rawUnit, skill));
            }
            else
            {
                StartCoroutine(currentAnimation = StartAnimation(feature, rawUnit, null));
            }
        }

        void ChangeHighStatusColor(UILabel statusLabel, double status)
        {
            // Attack or defence only counts as high when it exceeds HigherStatusBoundaryValue.
            if (status > Constants.HigherStatusBoundaryValue)
            {
                statusLabel.gameObject.GetComponent<UIAnimatableColor>().color = Constants.GachaHighStatusColor;
                statusLabel.transform.parent.GetComponent<UIAnimatableColor>().color = Constants.GachaHighStatusColor;
            }
        }

        /// <summary>
        /// Runs as the coroutine started by Set: it switches the rarity effect, then waits until
        /// the raw unit has an MSAnimator before starting the repeat loop.
        /// </summary>
        IEnumerator StartAnimation(FeaturedResource feature, UIRawUnit rawUnit, Skill skill)
        {
            var unit = feature.GetFeatureUnit.Unit;

			// Rarity is 1-based: rarity 3 uses animators[2], so rarity must lie between 1 and the
			// array length.
			var currentAnimator = animators[unit.rarity - 1];
			currentAnimator.enabled = true;

            if (disposable != null)
            {
                // Any earlier replay loop ends first, so only the newest unit keeps repeating.
                disposable.Dispose();
                disposable = null;
            }

            // When the new unit has the same rarity, the effect is not dismissed; Appear is simply
            // sent again.
            if (prevEffectAnimator != null && prevEffectAnimator != currentAnimator)
            {
                prevEffectAnimator.SetTrigger("DisAppear");
            }

            currentAnimator.SetTrigger("Appear");
            rarity.Init(unit.rarity);
            
            prevEffectAnimator = animators[unit.rarity - 1];

            MSAnimator animator = null;
            // Suspends until MSAnimator reports a non-null value and keeps the first one; if the
            // stream errors, the error is logged and animator stays null.
            yield return rawUnit.MSAnimator
                .Where(a => a != null)
                .Take(1)
                .StartAsCoroutine(_animator => animator = _animator, Debug.LogError);

            if(skill == null)
            {
                // StartWith makes the first replay happen at once; Interval then repeats it every
                // six seconds until the subscription is disposed.
                disposable = Observable.Interval(TimeSpan.FromSeconds(6f))
                    .StartWith(1)
                    .Subscribe(period =>
                        {
                            KickUnitAnim(feature, animator);
                        });
            }
            else
            {
                disposable = Observable.Interval(TimeSpan.FromSeconds(6f))
                    .StartWith(1)
                    .Subscribe(period =>
                        {
                            // Each tick starts a fresh StartSkill coroutine.
                            StartCoroutine(StartSkill(skill));
                        });
            }
        }

        /// <summary>
        /// Moves the skill onto the NGUI layer and above the UI render queue, waits for the shown
        /// unit's object, then plays the skill on it.
        /// </summary>
        IEnumerator StartSkill(Skill skill)
        {
            GameObject unitObject = null;
            var layer = LayerMask.NameToLayer("NGUI");

            foreach(var child in skill.gameObject.DescendantsAndSelf())
            {
                child.layer = layer;
            }

            foreach(var r in skill.gameObject.GetComponentsInChildren<Renderer>(true))
            {
                // Runs on every replay and includes inactive children; only a renderer still
                // below the UI's render queue is lifted, so each is lifted once.
                if (r.material.renderQueue < 3000)
                {
                    r.material.renderQueue += 3000;
                }
            }

            // prevRawUnit is the unit last passed to Set, so the skill plays on whichever unit is
            // shown when this step runs.
            yield return prevRawUnit.Unit
                .Where(_unitObject => _unitObject != null)
                .Take(1)
                .StartAsCoroutine(_unitObject => unitObject = _unitObject, Debug.LogError);
            // The unit object is passed both alone and as the only entry of the array, with an
            // empty sequence as the next argument.
            skill.Play(skill.SkillID, 
                false, 
                unitObject, 
                new [] { unitObject }, 
                Enumerable.Empty<GameObject>(), 
                false, 
                null);
        }

        /// <summary>
        /// Win(1) is chosen when the feature asks for a win animation; otherwise the skill
        /// animation named by SkillPrefabName is used.
        /// </summary>
        IObservable<UniRx.Unit> KickUnitAnim(FeaturedResource feature, MSAnimator animator)
        {
            if(feature.GetFeatureUnit.ShouldUseWinAnimation)
            { 
                return animator.Win(1);
            }
            else
            {
                return animator.Skill(feature.GetFeatureUnit.SkillPrefabName);
            }
        }

        /// <summary>
        /// Disposing the replay loop stops its callbacks from reaching this destroyed component.
        /// </summary>
        void OnDestroy()
        {
            if(disposable != null)
            {
                disposable.Dispose();
            }
        }
    }
}

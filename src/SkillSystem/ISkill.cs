/*
 * A playable skill: Play takes the skill ID, special flag, user, friend and enemy objects, area
 * visibility and time source; the skill reports unit control, signals its end and can be
 * force-stopped.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DRADELOR.Battle;
using UniRx;

namespace DRADELOR.SkillSystem{
	using DTO;

	public interface ISkill{
		int SkillID{get;}
		ReadOnlyReactiveProperty<bool> IsControllingUnit { get; }
		IObservable<Unit> OnSkillEnd { get; }
		void Play( int skill_id, bool isSpecial, GameObject user, IEnumerable<GameObject> friends, IEnumerable<GameObject> enemies, bool areaVisibility, ITime time );
		void ForceStop();
	}
}

/*
 * Drives one ship on the field. Initialize builds its AI from a factory that is handed the ship
 * itself, then installs that AI with the status. After that, DoMoveToImmediate places the ship and
 * DoMoveBySpeed steps it once a frame, and RequestAttack plays a skill only while no state forbids
 * action. Public subjects expose entering a wave, attacking and special-skill requests to other
 * code.
 */
using System;
using DRADELOR.Battle.AI.Ship;
using DRADELOR.SkillSystem;
using UniRx;
using UnityEngine;

namespace DRADELOR.Battle
{
    /// <summary>
    /// A ship on the field: it sails into each wave, attacks or uses its special skill as its AI
    /// decides, and leaves the field when destroyed.
    /// </summary>
    public class BattleShip : BattleCharacter
    {
        readonly Subject<UniRx.Unit> onRequestSpecialAttack = new Subject<UniRx.Unit>();
        public readonly Subject<BattleShip> OnBeginEnterWave = new Subject<BattleShip>();
        public readonly Subject<BattleShip> OnEndEnterWave = new Subject<BattleShip>();
        public readonly Subject<BattleShip> OnBeforeAttack = new Subject<BattleShip>();

        /// <summary>
        /// The cast holds because Initialize installs an AbstractBattleShipStatus.
        /// </summary>
        public new AbstractBattleShipStatus Status { get { return (AbstractBattleShipStatus)base.Status; } }
        public IObservable<UniRx.Unit> OnRequestSpecialAttack { get { return onRequestSpecialAttack; } }

        public void Initialize(AbstractBattleShipStatus status, Func<BattleShip, AbstractBattleShipAIFSM> ai)
        {
            // The AI is built before Install, with this ship passed in, so it can be made around
            // the ship.
            Install(status, ai(this));
        }

        protected override string ExtraText()
        {
            var pc = Status as PCBattleShipStatus;
            // Only a PC ship shows its charge. For example, count 2, timer 3 and duration 10 give
            // "  Charge 2 (3/10)"; any other ship adds nothing.
            return pc != null ? string.Format("  Charge {0} ({1}/{2})", pc.ChargeCount.Value, pc.ChargeTimer.Value, pc.ChargeDuration) : "";
        }

        public void RequestSpecialSkill()
        {
            onRequestSpecialAttack.OnNext(UniRx.Unit.Default);
        }

        protected override string GetSkillPrefabName(int skillId)
        {
            // The first row whose skill_id matches wins. The result is null when the ship has no
            // such row.
            foreach (var row in Master.ShipSkill.GetsByShipID(Status.Status.ID))
                if (row.skill_id == skillId) return row.prefab_name;
            return null;
        }

        /// <summary>Entering a wave ends what the ship was still playing.</summary>
        public void ResetForMovingWave()
        {
            foreach (var skill in GetComponentsInChildren<Skill>()) skill.ForceStop();
        }

        public void DoMoveToImmediate(Vector3 position)
        {
            transform.position = position;
        }

        /// <summary>One frame's move towards destination at the status' speed; true on arrival.</summary>
        public bool DoMoveBySpeed(Vector3 destination)
        {
            // MoveTowards snaps onto the destination once a step covers the remaining distance, so
            // the exact equality check below can become true.
            transform.position = BattleUtil.MoveTowards(transform.position, destination, Status.MoveSpeed * Time.deltaTime);
            return transform.position == destination;
        }

        public void RequestAttack(int skillId, out Skill skill)
        {
            // The skill stays null while a state forbids action.
            skill = Status.AbnormalState.CanAction() ? PlaySkill(skillId, false) : null;
        }

        public void DoDie()
        {
            onDie.OnNext(this);
            // onDie fires before the object is hidden, so listeners still see it active.
            gameObject.SetActive(false);
        }
    }
}

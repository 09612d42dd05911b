using System;
using System.Collections.Generic;
using System.Linq;

namespace DRADELOR.Battle
{
    /// <summary>
    /// The states on one character. A state that a resistance there resists is refused; a
    /// resistance put on cures the states it resists; a state of a class already there replaces
    /// it. The Can* checks hold only while no state forbids them.
    /// </summary>
    public class SpecialStateController : IDisposable
    {
        readonly List<AbstractEffectiveState> states = new List<AbstractEffectiveState>();

        public IEnumerable<AbstractEffectiveState> States { get { return states.Where(s => !s.IsEnd); } }

        /// <summary>False when the state was refused.</summary>
        public bool Add(AbstractEffectiveState state)
        {
            if (state.IsEnd || States.Any(s => s.Resists(state)))
            {
                return false;
            }
            foreach (var old in States.Where(s => s.GetType() == state.GetType() || state.Resists(s)).ToList())
            {
                old.End();
            }
            states.RemoveAll(s => s.IsEnd);
            states.Add(state);
            return true;
        }

        /// <summary>Advances every state by one frame of battle time and drops the ended ones.</summary>
        public void OnUpdate()
        {
            var deltaTime = DefaultTime.Instance.deltaTime;
            foreach (var state in states.ToList())
            {
                if (!state.IsEnd) state.OnUpdate(deltaTime);
            }
            states.RemoveAll(s => s.IsEnd);
        }

        public void OnDamaged()
        {
            foreach (var state in States.ToList()) state.OnDamaged();
        }

        public bool CanAction() { return States.All(s => s.CanAction); }
        public bool CanUseSpecialSkill() { return States.All(s => s.CanUseSpecialSkill); }
        public bool CanIncreaseSP() { return States.All(s => s.CanIncreaseSP); }
        public bool CanMove() { return States.All(s => s.CanMove); }
        public bool CanCured() { return States.All(s => s.CanCured); }
        public bool CanKnockBack() { return States.All(s => s.CanKnockBack); }

        /// <summary>
        /// Asked once for each hit about to land: false when a state keeps it off, and that state
        /// counts the hit it blocked (an AvoidApplyDamage uses one of its avoids).
        /// </summary>
        public bool CanApplyDamage()
        {
            var blocker = States.FirstOrDefault(s => !s.CanApplyDamage);
            if (blocker == null) return true;
            blocker.OnDamageBlocked();
            return false;
        }

        public bool Is(AbnormalState state)
        {
            return States.Any(s => s.Kind == state);
        }

        public void Dispose()
        {
            states.Clear();
        }
    }
}

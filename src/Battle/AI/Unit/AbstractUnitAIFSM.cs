/*
 * Four DelegateStates drive the unit: idle counts the action interval down, then Next picks
 * attack, special or dead, and attack and special each run one skill before going back to idle or
 * on to dead. The skill field is shared by entering, checking and leaving those states.
 * specialSkillRequested is set by the tap subscription and cleared when Next uses or drops it.
 * StartFSM must be called to enter idle, and Dispose ends the tap subscription.
 */
using DRADELOR.FSM;
using DRADELOR.SkillSystem;
using UniRx;

namespace DRADELOR.Battle.AI.Unit
{
    /// <summary>
    /// AI of a unit. In battle it waits its action interval, then attacks with its next skill; a
    /// requested special skill (a tap, taken only while the skill can be used), or for enemies
    /// allowed to, a full SP bar, comes first. A unit that cannot act waits; a defeated unit dies
    /// and stays dead.
    /// </summary>
    public abstract class AbstractUnitAIFSM : AIFSM
    {
        protected readonly CompositeDisposable disposables = new CompositeDisposable();
        readonly State idle, attack, special, dead;
        bool specialSkillRequested;
        float waiting;
        Skill skill;

        protected AbstractUnitAIFSM(BattleUnit unit) : base(unit)
        {
            // The check runs at tap time, so a tap before SP is full is dropped, not kept for
            // later.
            unit.OnRequestSpecialAttack.Where(_ => unit.Status.CanUseSpecialSkill(false)).Subscribe(_ => specialSkillRequested = true).AddTo(disposables);

            // Every entry to idle restarts the full interval, and time only counts while InBattle,
            // on the unit's own clock.
            idle = new DelegateState(this, (from, via) => waiting = Unit.Status.ActionInterval, () => {
                if (BattleManager.Instance.CurrentState.Value == BattleManager.BattleState.InBattle) waiting -= Unit.Time.deltaTime;
            });
            // RequestAttack hands back the skill it started through skill, which IsSkillOver and
            // StopSkill then watch.
            attack = new DelegateState(this, (from, via) => Unit.RequestAttack(Unit.Status.GetNextSkill(), out skill), null, StopSkill);
            special = new DelegateState(this, (from, via) => skill = Unit.DoSpecialSkill(SpecialSkillID(), false), null, StopSkill);
            // dead gets no transitions, so a unit that enters it stays there.
            dead = new DelegateState(this, (from, via) => Unit.DoDie());

            idle.SetTransition(Next);
            attack.SetTransition(dead, () => Unit.Status.IsDead.Value).SetTransition(idle, IsSkillOver);
            special.SetTransition(dead, () => Unit.Status.IsDead.Value).SetTransition(idle, IsSkillOver);
        }

        public new BattleUnit Unit { get { return (BattleUnit)base.Unit; } }

        public override void StartFSM()
        {
            base.StartFSM(idle);
        }

        State Next()
        {
            if (Unit.Status.IsDead.Value) return dead;
            // A request made while the unit cannot act or outside battle is dropped, not held.
            if (BattleManager.Instance.CurrentState.Value != BattleManager.BattleState.InBattle || !Unit.Status.AbnormalState.CanAction())
            {
                specialSkillRequested = false;
                return null;
            }
            // Only enemies fire their special skill on their own; friends need a tap.
            var automatic = !Unit.IsFriend && Unit.Status.AutomaticSpecialSkillUsable && Unit.Status.CanUseSpecialSkill(false);
            if (specialSkillRequested || automatic)
            {
                specialSkillRequested = false;
                return special;
            }
            return waiting <= 0f ? attack : null;
        }

        int SpecialSkillID()
        {
            // The first skill of special type is used; 0 when the unit has none.
            foreach (var s in Unit.Status.Status.SkillList)
                if (s.SpecialType == SkillSpecialType.SpecialSkill) return s.SkillID;
            return 0;
        }

        bool IsSkillOver()
        {
            // Losing the ability to act also ends the skill, and StopSkill then forces it to stop
            // when the state is left.
            return skill == null || !skill.IsPlaying || !Unit.Status.AbnormalState.CanAction();
        }

        void StopSkill(State to, ITransition via)
        {
            if (skill != null && skill.IsPlaying) skill.ForceStop();
            skill = null;
        }

        public override void Dispose()
        {
            base.Dispose();
            disposables.Dispose();
        }
    }
}

/*
 * A disposable state-machine transition that yields the next State.
 */
using System;

namespace DRADELOR.FSM {

    public interface ITransition : IDisposable {
        State GetNextState();
    }

}

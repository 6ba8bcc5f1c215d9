/*
 * Specializes the Stateless state machine to TimingStatus and TimingStatusTrigger. The state is
 * either read and written through supplied accessor and mutator delegates or held internally from
 * an initial value.
 */
using System;
using LanviTia.Gen7.Swimming.RaceControlModule.Enums;
using Stateless;
using LanviTia.Gen7.Swimming.Common.Enums;
namespace LanviTia.Gen7.Swimming.RaceControlModule.StateMachine;

internal class TimingStateMachine : global::Stateless.StateMachine<TimingStatus, TimingStatusTrigger>
{
    public TimingStateMachine ( Func<TimingStatus> stateAccessor , Action<TimingStatus> stateMutator ) : base(stateAccessor , stateMutator )
    {
    }

    public TimingStateMachine ( TimingStatus initialState ) : base(initialState )
    {
    }
}

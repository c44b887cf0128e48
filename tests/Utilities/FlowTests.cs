/*
 * Exercises Retry.Do and the two state machine types through their public calls. Each test builds
 * its subject inline and checks returned values, thrown exceptions and CurrentState.
 */
using System;
using System.IO;
using Ralvorix.Service.Utilities.FSM;
using Ralvorix.Service.Utilities.Retry;
using Xunit;

namespace Ralvorix.Tests.Utilities
{
    public class FlowTests
    {
        [Fact]
        public void RetryRunsUntilSuccessAndGathersEveryFailure()
        {
            var calls = 0;

            // The lambda throws on calls 1 and 2 and returns 3 on call 3, so Retry.Do has to keep
            // going past each IOException and hand back that value; TimeSpan.Zero keeps waits out
            // of the test.
            Assert.Equal(3, Retry.Do(() => ++calls < 3 ? throw new IOException() : calls, TimeSpan.Zero));
            // With an attempt limit of 2 and a body that always throws, both failures are expected
            // inside one AggregateException.
            var failures = Assert.Throws<AggregateException>(() => Retry.Do(() => throw new TimeoutException(), TimeSpan.Zero, 2));
            Assert.Equal(2, failures.InnerExceptions.Count);
        }

        [Fact]
        public void StateMachinesMoveOnlyAlongDefinedTransitions()
        {
            var fsm = new BaseFSM<string, string>().AddStartState("idle").AddTransition("start", "idle", "scanning").AddTransition("done", "scanning", "idle");
            // From idle no "done" transition exists, so it is refused and the state stays idle.
            Assert.False(fsm.ApplyTransition("done"));
            Assert.True(fsm.ApplyTransition("start"));
            Assert.Equal("scanning", fsm.CurrentState);

            var ready = false;
            // Both conditions hold once ready is true, and the test expects the transition added
            // first to win.
            var conditional = new ConditionalFSM<int>().AddStartState(0).AddConditionalTransition(0, () => ready, 1).AddConditionalTransition(0, () => true, 2);
            ready = true;
            Assert.True(conditional.TryApplyTransitions());
            Assert.Equal(1, conditional.CurrentState);
            // State 1 has no outgoing transitions, so nothing applies and false comes back.
            Assert.False(conditional.TryApplyTransitions());
        }
    }
}

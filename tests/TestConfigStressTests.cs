/*
 * Runs TestConfigStress for real and watches its callback. A run reports true while it runs and
 * false once at its end, the callback may start the next run, and CPUStressExit stops a run with
 * no further callbacks. xUnit makes a new class instance per test, so _calls and _ended start
 * empty each time.
 */
namespace IXVEVO.Valvara.AutoOverclockingModule.Tests
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using IXVEVO.Valvara.AutoOverclockingModule.Models.UnderVoltage;
    using Xunit;

    public class TestConfigStressTests
    {
        private readonly List<bool> _calls = new List<bool>();
        private readonly ManualResetEventSlim _ended = new ManualResetEventSlim();

        /// <summary>
        /// The lock is there because the callback may arrive on a thread other than the test's.
        /// </summary>
        private void Record(bool running)
        {
            lock (_calls)
            {
                _calls.Add(running);
            }
        }

        [Fact]
        public void ARun_CallsBackWhileItRunsThenOnceWithFalse()
        {
            var stress = new TestConfigStress();
            stress.SetTestConfigCallBack((running, percent) =>
            {
                Record(running);
                if (!running)
                    _ended.Set();
            });

            stress.CPUBurningStart(1, 2500);
            Assert.True(stress.isItrunning());

            // Waits up to ten seconds for the false callback.
            Assert.True(_ended.Wait(10000));
            // The pause lets any late callback land, so the checks below prove that false came
            // last and only once.
            Thread.Sleep(1500);
            Assert.False(stress.isItrunning());
            Assert.True(_calls.Count >= 2);
            Assert.False(_calls.Last());
            Assert.Single(_calls, running => !running);
        }

        [Fact]
        public void TheCallback_CanStartTheNextRun()
        {
            var stress = new TestConfigStress();
            var runs = 0;
            stress.SetTestConfigCallBack((running, percent) =>
            {
                if (running)
                    return;
                // The first false starts a second run from inside the callback, and the second
                // false brings runs to 2 and releases the wait.
                if (++runs == 1)
                    stress.CPUBurningStart(1, 1100);
                else
                    _ended.Set();
            });

            stress.CPUBurningStart(1, 1100);

            Assert.True(_ended.Wait(10000));
            Assert.Equal(2, runs);
            Assert.False(stress.isItrunning());
        }

        [Fact]
        public void CPUStressExit_EndsARunWithNoCallBack()
        {
            var stress = new TestConfigStress();
            stress.SetTestConfigCallBack((running, percent) => Record(running));

            stress.CPUBurningStart(1, 2500);
            Thread.Sleep(1500);
            // After the exit and a 2.5 s pause, the count must not have grown and no false may
            // have been recorded.
            stress.CPUStressExit();
            Assert.False(stress.isItrunning());
            var callsAtExit = _calls.Count;
            Thread.Sleep(2500);

            Assert.Equal(callsAtExit, _calls.Count);
            Assert.DoesNotContain(false, _calls);
        }
    }
}

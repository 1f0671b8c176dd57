namespace IXVEVO.Valvara.AutoOverclockingModule.Models.UnderVoltage
{
    using System;
    using System.Diagnostics;
    using System.Threading;

    /// <summary>
    /// The CPU stress test: busy threads on a number of cores for a given time.
    /// </summary>
    public class TestConfigStress
    {
        private readonly object _sync = new object();
        private Action<bool, int> _callBack;
        private volatile CancellationTokenSource _running;

        /// <summary>
        /// Sets what is called about once a second with (true, percent) while a run lasts, and
        /// once with (false, 100) when its time is up. The callback may start the next run.
        /// </summary>
        public void SetTestConfigCallBack(Action<bool, int> callBack)
        {
            _callBack = callBack;
        }

        /// <summary>
        /// Starts <paramref name="cores"/> busy threads for <paramref name="milliseconds"/>,
        /// stopping a run that still goes first.
        /// </summary>
        public void CPUBurningStart(int cores, uint milliseconds)
        {
            lock (_sync)
            {
                CPUStressExit();
                var run = new CancellationTokenSource();
                _running = run;
                for (int i = 0; i < cores; i++)
                    new Thread(() => Burn(run.Token)) { IsBackground = true, Name = "CPU stress" }.Start();
                new Thread(() => Watch(run, milliseconds)) { IsBackground = true, Name = "CPU stress watch" }.Start();
            }
        }

        /// <summary>
        /// Stops a run at once, with no call back; nothing happens when none runs.
        /// </summary>
        public void CPUStressExit()
        {
            lock (_sync)
            {
                _running?.Cancel();
                _running = null;
            }
        }

        /// <summary>
        /// Gives whether a run goes.
        /// </summary>
        public bool isItrunning()
        {
            return _running != null;
        }

        private static void Burn(CancellationToken token)
        {
            double x = 1;
            while (!token.IsCancellationRequested)
                x = Math.Sqrt(x + 2) * Math.Sin(x);
        }

        /// <summary>
        /// Calls back about once a second and, when the time is up, stops the busy threads and
        /// calls back (false, 100) once. It holds the lock while it calls, so no call comes after
        /// <see cref="CPUStressExit"/> has returned.
        /// </summary>
        private void Watch(CancellationTokenSource run, uint milliseconds)
        {
            var clock = Stopwatch.StartNew();
            while (!run.Token.WaitHandle.WaitOne(1000))
            {
                lock (_sync)
                {
                    if (run.IsCancellationRequested)
                        return;

                    if (clock.ElapsedMilliseconds < milliseconds)
                    {
                        _callBack?.Invoke(true, (int)(clock.ElapsedMilliseconds * 100 / milliseconds));
                        continue;
                    }

                    run.Cancel();
                    _running = null;
                    _callBack?.Invoke(false, 100);
                    return;
                }
            }
        }
    }
}

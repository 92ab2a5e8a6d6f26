using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace Solnedor.NS.AppFinder
{
    /// <summary>
    /// 批处理搜索器: runs a DFAppChecker for each address with the detector list, at most
    /// MaxParallel addresses at a time, and passes every result on while it runs.
    /// </summary>
    public class DF719BatchAppSearcher
    {
        public List<IPAddress> Targets;
        public List<DFDetectorInfo> Detectors;
        public int Timeout = 3000;
        public int MaxParallel = 64;

        private DF719BatchAppSearcherState state = DF719BatchAppSearcherState.NeverRun;
        private List<DFAppChecker> checkers = new List<DFAppChecker>();
        private int checkedCount = 0;
        private readonly object sync = new object();

        public event DF719BatchAppSearcherStateChangedHandler OnStateChanged;
        public event CheckCompletedCallback OnCheckCompleted;
        /// <summary>
        /// Raised as each address is done; CheckedCount tells how many are.
        /// </summary>
        public event AllChecksCompletedCallback OnAddressCompleted;
        public event AllCheckersBeforeCompletedHandler OnAllCheckersBeforeCompleted;
        public event AllCheckersCompletedHandler OnAllCheckersCompleted;

        public DF719BatchAppSearcher(List<IPAddress> inTargets, List<DFDetectorInfo> inDetectors)
        {
            Targets = inTargets;
            Detectors = inDetectors;
        }

        public DF719BatchAppSearcherState State
        {
            get { return state; }
        }

        public int CheckedCount
        {
            get { return checkedCount; }
        }

        private void SetState(DF719BatchAppSearcherState inState)
        {
            lock (sync) state = inState;
            if (OnStateChanged != null) OnStateChanged(inState);
        }

        public void Start()
        {
            checkedCount = 0;
            SetState(DF719BatchAppSearcherState.Running);
            Task.Run(async () =>
            {
                SemaphoreSlim vl_slots = new SemaphoreSlim(MaxParallel);
                List<Task> vl_done = new List<Task>();
                foreach (IPAddress vl_addr in Targets)
                {
                    await vl_slots.WaitAsync();
                    if (state != DF719BatchAppSearcherState.Running) return;
                    DFAppChecker vl_checker = new DFAppChecker(vl_addr, Detectors, Timeout);
                    TaskCompletionSource<bool> vl_tcs = new TaskCompletionSource<bool>();
                    vl_checker.OnCheckCompleted += Checker_OnCheckCompleted;
                    vl_checker.OnAllChecksCompleted += (c) =>
                    {
                        lock (sync) checkers.Remove(c);
                        Interlocked.Increment(ref checkedCount);
                        vl_slots.Release();
                        if (state == DF719BatchAppSearcherState.Running && OnAddressCompleted != null) OnAddressCompleted(c);
                        vl_tcs.TrySetResult(true);
                    };
                    lock (sync) checkers.Add(vl_checker);
                    vl_done.Add(vl_tcs.Task);
                    vl_checker.CheckAsync();
                }
                await Task.WhenAll(vl_done);
                if (state != DF719BatchAppSearcherState.Running) return;
                DF719BatchAppSearcher vl_end = this;
                if (OnAllCheckersBeforeCompleted != null) vl_end = OnAllCheckersBeforeCompleted(this) ?? this;
                vl_end.Complete();
            });
        }

        private void Complete()
        {
            lock (sync)
            {
                if (state != DF719BatchAppSearcherState.Running) return;
                state = DF719BatchAppSearcherState.Completed;
            }
            if (OnStateChanged != null) OnStateChanged(DF719BatchAppSearcherState.Completed);
            if (OnAllCheckersCompleted != null) OnAllCheckersCompleted(this);
        }

        private void Checker_OnCheckCompleted(DFAppCheckerResult inResult)
        {
            // Under the lock, so that no result is passed on once Stop has returned.
            lock (sync)
            {
                if (state != DF719BatchAppSearcherState.Running) return;
                if (OnCheckCompleted != null) OnCheckCompleted(inResult);
            }
        }

        public void Stop()
        {
            List<DFAppChecker> vl_running;
            lock (sync)
            {
                if (state != DF719BatchAppSearcherState.Running) return;
                state = DF719BatchAppSearcherState.Stopped;
                vl_running = new List<DFAppChecker>(checkers);
            }
            foreach (DFAppChecker vl_checker in vl_running) vl_checker.Dispose();
            if (OnStateChanged != null) OnStateChanged(DF719BatchAppSearcherState.Stopped);
        }
    }
}

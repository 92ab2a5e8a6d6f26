using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace Solnedor.NS.AppFinder
{
    /// <summary>
    /// 地址检测器: runs the engines of a detector list against one address, passes each result on,
    /// disposes the engines when the timeout is up (or on Dispose) and then raises
    /// OnAllChecksCompleted once.
    /// </summary>
    public class DFAppChecker : IDisposable
    {
        public IPAddress Target;
        public int Timeout;
        private List<DFDetectorInfo> detectors;
        private List<DFAppCheckerEngine> engines = new List<DFAppCheckerEngine>();
        private int completed = 0;

        public event CheckCompletedCallback OnCheckCompleted;
        public event AllChecksCompletedCallback OnAllChecksCompleted;

        public DFAppChecker(IPAddress inTarget, List<DFDetectorInfo> inDetectors, int inTimeout)
        {
            Target = inTarget;
            detectors = inDetectors;
            Timeout = inTimeout;
        }

        public void CheckAsync()
        {
            foreach (DFDetectorInfo vl_det in detectors)
            {
                DFAppCheckerEngine vl_engine = vl_det.CreateEngine();
                if (vl_engine == null) continue;
                vl_engine.OnCheckCompletedCallback += Engine_OnCheckCompletedCallback;
                lock (engines) engines.Add(vl_engine);
                try
                {
                    vl_engine.CheckAsync(Target, vl_det.Port, vl_det.Prms, Timeout, this);
                }
                catch (Exception) { }
            }
            Task.Delay(Timeout).ContinueWith(t => Dispose());
        }

        private void Engine_OnCheckCompletedCallback(DFAppCheckerResult inResult)
        {
            if (completed != 0) return;
            if (OnCheckCompleted != null) OnCheckCompleted(inResult);
        }

        public void Dispose()
        {
            if (Interlocked.Exchange(ref completed, 1) != 0) return;
            lock (engines)
            {
                foreach (DFAppCheckerEngine vl_engine in engines)
                {
                    try { vl_engine.Dispose(); } catch (Exception) { }
                }
            }
            if (OnAllChecksCompleted != null) OnAllChecksCompleted(this);
        }
    }
}

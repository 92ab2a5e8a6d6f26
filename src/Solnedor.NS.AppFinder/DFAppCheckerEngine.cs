using System;
using System.Net;

namespace Solnedor.NS.AppFinder
{
    /// <summary>
    /// 检测器基类: one check of one service on one address. An engine reports success only and
    /// has no timeout of its own: the DFAppChecker that runs it disposes it when the time is up.
    /// </summary>
    public abstract class DFAppCheckerEngine : IDisposable
    {
        protected IPAddress Target;
        protected int Port;
        protected object Prms;
        protected int Timeout;
        protected bool disposedValue = false;

        public abstract string App { get; }
        public abstract string ProtoType { get; }

        public abstract event CheckCompletedCallback OnCheckCompletedCallback;

        public virtual void CheckAsync(IPAddress inTarget, int inPort, object inPrms, int inTimeout, DFAppChecker inSender)
        {
            Target = inTarget;
            Port = inPort;
            Prms = inPrms;
            Timeout = inTimeout;
        }

        public virtual void Dispose()
        {
            disposedValue = true;
        }
    }
}

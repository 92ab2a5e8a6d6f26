using System.Net;

namespace Solnedor.NS.AppFinder
{
    /// <summary>
    /// 检测结果: what one engine found on one address.
    /// </summary>
    public class DFAppCheckerResult
    {
        public IPAddress Address;
        public int Port;
        public object Prms;
        public DFAppCheckerEngine Sender;
        public bool Success;
        public object CheckResultObject;
    }
}

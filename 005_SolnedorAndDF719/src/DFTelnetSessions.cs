using System;
using System.Collections.ObjectModel;
using System.Net;
using System.Threading;

namespace Solnedor.And.CL.Telnet
{
    public delegate void DFTelnetSessionSrarClickHandler(DFTelnetSession sender, IPAddress inAddress, int inPort, int inProtoTypeNum, string inApp, bool inAddCommand);
    public delegate bool DFTelnetSessionGetSrarStateHandler(IPAddress inAddress, int inPort, int inProtoTypeNum, string inApp);
    public delegate bool DFTelnetSessionGetAddressExistsHandler(string inAddress);

    /// <summary>
    /// The app's telnet sessions; the star questions of a session are answered by the handlers
    /// that the application attaches.
    /// </summary>
    public class DFTelnetSessions
    {
        public SynchronizationContext SyncContext;
        public ObservableCollection<DFTelnetSession> collection = new ObservableCollection<DFTelnetSession>();

        public event DFTelnetSessionSrarClickHandler OnSessionSrarClick;
        public event DFTelnetSessionGetSrarStateHandler OnGetSrarState;
        public event DFTelnetSessionGetAddressExistsHandler OnGetAddressExists;

        public DFTelnetSessions(SynchronizationContext inSyncContext)
        {
            SyncContext = inSyncContext;
        }

        public bool OnGetAddressExistsAssigned
        {
            get { return OnGetAddressExists != null; }
        }

        public bool OnGetAddressExistsExec(string inAddress)
        {
            return OnGetAddressExists(inAddress);
        }
    }

    public class DFTelnetSession
    {
        public string RemoteAddress = "";
        public int RemotePort;
        public bool connected = false;
    }
}

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Solnedor.And.CL.Telnet
{
    public delegate void DFTelnetSessionStarClickHandler(DFTelnetSession sender, IPAddress inAddress, int inPort, int inProtoTypeNum, string inApp, bool inAddCommand);
    public delegate bool DFTelnetSessionGetStarStateHandler(IPAddress inAddress, int inPort, int inProtoTypeNum, string inApp);
    public delegate bool DFTelnetSessionGetAddressExistsHandler(string inAddress);

    /// <summary>
    /// The app's telnet sessions; the star questions of a session are answered by the handlers
    /// that the application attaches, on the UI context the sessions were given.
    /// </summary>
    public class DFTelnetSessions
    {
        public SynchronizationContext SyncContext;
        public ObservableCollection<DFTelnetSession> collection = new ObservableCollection<DFTelnetSession>();
        /// <summary>The session that the session screen shows.</summary>
        public DFTelnetSession Current;

        public event DFTelnetSessionStarClickHandler OnSessionStarClick;
        public event DFTelnetSessionGetStarStateHandler OnGetStarState;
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

        public bool GetStarState(DFTelnetSession inSession)
        {
            return OnGetStarState != null && OnGetStarState(IPAddress.Parse(inSession.RemoteAddress), inSession.RemotePort, inSession.ProtoTypeNum, inSession.App);
        }

        public void SessionStarClick(DFTelnetSession inSession, bool inAddCommand)
        {
            SyncContext.Post(_ =>
            {
                if (OnSessionStarClick != null) OnSessionStarClick(inSession, IPAddress.Parse(inSession.RemoteAddress), inSession.RemotePort, inSession.ProtoTypeNum, inSession.App, inAddCommand);
            }, null);
        }

        /// <summary>
        /// The session to that address and port, a new one if there is none.
        /// </summary>
        public DFTelnetSession GetSession(string inAddress, int inPort, int inProtoTypeNum, string inApp)
        {
            DFTelnetSession ret = collection.FirstOrDefault(aaa => aaa.RemoteAddress == inAddress && aaa.RemotePort == inPort);
            if (ret == null)
            {
                ret = new DFTelnetSession(this, inAddress, inPort, inProtoTypeNum, inApp);
                collection.Add(ret);
            }
            return ret;
        }
    }

    /// <summary>
    /// A telnet connection: connects in the background, refuses every option the peer asks for
    /// (DO gets WONT, WILL gets DONT) and turns the rest of what arrives into text rows. Rows and
    /// state change on the sessions' UI context.
    /// </summary>
    public class DFTelnetSession
    {
        private const byte IAC = 255, DONT = 254, DO = 253, WONT = 252, WILL = 251, SB = 250, SE = 240;

        public string RemoteAddress = "";
        public int RemotePort;
        public int ProtoTypeNum;
        public string App = "";
        public bool connected = false;
        public string LastError = "";
        public ObservableCollection<string> Messages = new ObservableCollection<string>();
        /// <summary>Raised on the UI context when connected or LastError change.</summary>
        public event Action OnStateChanged;

        private DFTelnetSessions sessions;
        private TcpClient client;
        private string pending = "";

        public DFTelnetSession(DFTelnetSessions inSessions, string inAddress, int inPort, int inProtoTypeNum, string inApp)
        {
            sessions = inSessions;
            RemoteAddress = inAddress;
            RemotePort = inPort;
            ProtoTypeNum = inProtoTypeNum;
            App = inApp;
        }

        private void OnUi(Action inAction)
        {
            sessions.SyncContext.Post(_ => inAction(), null);
        }

        private void SetState(bool inConnected, string inError)
        {
            connected = inConnected;
            LastError = inError;
            if (OnStateChanged != null) OnStateChanged();
        }

        public async void Connect()
        {
            if (connected) return;
            TcpClient vl_client = new TcpClient();
            client = vl_client;
            try
            {
                await vl_client.ConnectAsync(IPAddress.Parse(RemoteAddress), RemotePort).ConfigureAwait(false);
                OnUi(() => SetState(true, ""));
                NetworkStream vl_stream = vl_client.GetStream();
                byte[] vl_buf = new byte[4096];
                int vl_n;
                while ((vl_n = await vl_stream.ReadAsync(vl_buf, 0, vl_buf.Length).ConfigureAwait(false)) > 0)
                {
                    string vl_text = Parse(vl_buf, vl_n, vl_stream);
                    if (vl_text != "") OnUi(() => AddText(vl_text));
                }
                OnUi(() => SetState(false, ""));
            }
            catch (Exception e)
            {
                OnUi(() => SetState(false, client == vl_client ? e.Message : ""));
            }
            finally
            {
                vl_client.Close();
            }
        }

        public void Disconnect()
        {
            TcpClient vl_client = client;
            client = null;
            vl_client?.Close();
            SetState(false, "");
        }

        public void Send(string inLine)
        {
            if (!connected || client == null) return;
            byte[] vl_bytes = Encoding.UTF8.GetBytes(inLine + "\r\n");
            try
            {
                client.GetStream().Write(vl_bytes, 0, vl_bytes.Length);
            }
            catch (Exception e)
            {
                SetState(false, e.Message);
            }
        }

        /// <summary>
        /// Whether this address, port and app are among the saved instances.
        /// </summary>
        public bool Starred
        {
            get { return sessions.GetStarState(this); }
        }

        public void StarClick()
        {
            sessions.SessionStarClick(this, !Starred);
        }

        /// <summary>
        /// The text of the data, without the telnet commands; each option request gets its refusal.
        /// </summary>
        private string Parse(byte[] inBuf, int inCount, NetworkStream inStream)
        {
            List<byte> vl_text = new List<byte>();
            List<byte> vl_reply = new List<byte>();
            for (int i = 0; i < inCount; i++)
            {
                if (inBuf[i] != IAC || i + 1 >= inCount) { vl_text.Add(inBuf[i]); continue; }
                byte vl_cmd = inBuf[++i];
                if (vl_cmd == IAC) vl_text.Add(IAC);
                else if ((vl_cmd == DO || vl_cmd == WILL || vl_cmd == DONT || vl_cmd == WONT) && i + 1 < inCount)
                {
                    byte vl_opt = inBuf[++i];
                    if (vl_cmd == DO) vl_reply.AddRange(new[] { IAC, WONT, vl_opt });
                    if (vl_cmd == WILL) vl_reply.AddRange(new[] { IAC, DONT, vl_opt });
                }
                else if (vl_cmd == SB)
                    while (i + 1 < inCount && !(inBuf[i - 1] == IAC && inBuf[i] == SE)) i++;
            }
            if (vl_reply.Count > 0) inStream.Write(vl_reply.ToArray(), 0, vl_reply.Count);
            return Encoding.UTF8.GetString(vl_text.ToArray());
        }

        /// <summary>
        /// A row per line; a line not yet ended (a prompt) is the last row until the rest comes.
        /// </summary>
        private void AddText(string inText)
        {
            if (pending != "") Messages.RemoveAt(Messages.Count - 1);
            string[] vl_lines = (pending + inText).Replace("\r", "").Split('\n');
            for (int i = 0; i < vl_lines.Length - 1; i++) Messages.Add(vl_lines[i]);
            pending = vl_lines[vl_lines.Length - 1];
            if (pending != "") Messages.Add(pending);
        }
    }
}

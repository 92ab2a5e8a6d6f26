/*
 * Android application object that owns the shared telnet session collection and links its star
 * events to the app helper's saved settings. The constructor builds the sessions with the
 * synchronization context captured at creation; OnCreate then subscribes handlers that answer star
 * queries from stored settings and record star toggles.
 */
using Android.App;
using Android.Content.Res;
using Android.Runtime;
using Solnedor.And.Ads;
using Solnedor.And.CL.Telnet;
using Solnedor.And.Common;
using Solnedor.And.DF719.AppHelper;
using Solnedor.NS.DF719;
using Solnedor.NS.DF719.AppHelper;
using Solnedor.NS.NDE;
using Solnedor.NS.Storage;
using Solnedor.Prt.Storage;
using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace Solnedor.And.DF719
{
    //You can specify additional application information in this attribute
    [Application]
    public class MainApplication : DFApplication
    {
		public DFTelnetSessions telnetSessions;
        public AppHelperAnd AppHelper { get; set; } = new AppHelperAnd(new DFUserFiles());
        /// <summary>
        /// Field initializers run before the constructor body, so this value is already captured
        /// when the constructor passes it to the sessions.
        /// </summary>
        public SynchronizationContext synchronizationContext = SynchronizationContext.Current;

        public MainApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            telnetSessions = new DFTelnetSessions(synchronizationContext);
        }

        public override void OnCreate()
        {
            base.OnCreate();

			telnetSessions.OnSessionStarClick += TelnetSessions_OnSessionStarClick;
            telnetSessions.OnGetStarState += TelnetSessions_OnGetStarState;
            telnetSessions.OnGetAddressExists += TelnetSessions_OnGetAddressExists;
        }

        private bool TelnetSessions_OnGetAddressExists(string inAddress)
        {
			// проверить наличие сохранённых установок star для адреса
			return AppHelper.GetSavedInstanceAddressExists(inAddress);
        }

        private bool TelnetSessions_OnGetStarState(IPAddress inAddress, int inPort, int inProtoTypeNum, string inApp)
        {
			// получить состояние установки star по ip и имени приложения
			return AppHelper.GetSavedInstanceState(inAddress, inPort, inProtoTypeNum, inApp);
        }

        private void TelnetSessions_OnSessionStarClick(DFTelnetSession sender, IPAddress inAddress, int inPort, int inProtoTypeNum, string inApp, bool inAddCommand)
        {
			AppHelper.SetSavedInstance( inAddress, inPort, inProtoTypeNum, inApp, inAddCommand);
			// The in-memory change is applied first so the save includes it; saving runs on the
			// thread pool unawaited, so the handler returns immediately.
			Task.Run( () => AppHelper.SaveSavedInstances());
		}
	}
}

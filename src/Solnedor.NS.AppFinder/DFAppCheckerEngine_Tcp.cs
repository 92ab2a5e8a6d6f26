using System;
using System.Net;
using System.Net.Sockets;

namespace Solnedor.NS.AppFinder
{
    /// <summary>
    /// TCP检测器
    /// </summary>
    public class DFAppCheckerEngine_Tcp:DFAppCheckerEngine
	{
		private string app = "";
		private string proto = "tcp";
		Socket tcp;

		public override string App
		{
			get
			{
				return app;
			}
		}
		public override string ProtoType
		{
			get
			{
				return proto;
			}
		}

		public override event CheckCompletedCallback OnCheckCompletedCallback;

		public override void Dispose()
		{
			base.Dispose();

			if (tcp != null)
			{
				tcp.Close();
				tcp.Dispose();
			}
			tcp = null;
		}

		public override void CheckAsync(IPAddress inTarget, int inPort, object inPrms,int inTimeout,DFAppChecker inSender)
		{
			base.CheckAsync(inTarget, inPort, inPrms, inTimeout, inSender);

			tcp = new Socket(inTarget.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
			try
			{
				tcp.BeginConnect(inTarget, inPort, new AsyncCallback(tcp_ConnectCallback),tcp);
			}
			catch (Exception e) { }

		}

		public void tcp_ConnectCallback(IAsyncResult result)
		{
            if (disposedValue) return;
            DFAppCheckerResult vl_result = new DFAppCheckerResult();
			vl_result.Address = Target;
			vl_result.Port = Port;
			vl_result.Prms = Prms;
			vl_result.Sender = this;

			Socket vl_tcp = (Socket)result.AsyncState;
			try
			{
				if (vl_tcp != null) vl_result.Success = vl_tcp.Connected;
					else vl_result.Success = false;

				//exec
				if (vl_result.Success)
					if (OnCheckCompletedCallback != null) OnCheckCompletedCallback(vl_result);

			}
			catch (Exception e) { }
		}
	}
}

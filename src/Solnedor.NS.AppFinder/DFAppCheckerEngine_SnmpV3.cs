using System;
using System.Net;
using System.Net.Sockets;


using Solnedor.Prt.Snmp;

namespace Solnedor.NS.AppFinder
{
    /// <summary>
    /// snmp V3检测器
    /// </summary>
    public class DFAppCheckerEngine_SnmpV3:DFAppCheckerEngine
	{
		private string app = "snmp v3";
		private string proto = "udp";

		private DFSnmpPRT snmp;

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

		    if (snmp != null) snmp.Dispose();
		}
		public override void CheckAsync(System.Net.IPAddress inTarget, int inPort, object inPrms,int inTimeout,DFAppChecker inSender)
		{
			base.CheckAsync(inTarget, inPort, inPrms, inTimeout, inSender);

			snmp = new DFSnmpPRT();
			snmp.SendAsyncCloseByParent = true;
			snmp.Timeout = this.Timeout;

			if (inSender != null) snmp.SendAsyncCloseByParent = true;
            
			snmp.OnSnmpSendv3PingAsyncCompleted += new SnmpSendv3PingAsyncCompleted(Vl_snmp_OnSnmpSendv3PingAsyncCompleted);

			try
			{
				SNMPv3agent agent = new SNMPv3agent(inTarget.ToString());
				agent.version =3;
				agent.port = inPort;

				snmp.SnmpSendAsyncV3ping(agent);
				                             
			}
			catch(Exception e){}
		}

		public void Vl_snmp_OnSnmpSendv3PingAsyncCompleted(DFSnmpPRT inSender, SNMPv3Message inResultObject)
		{
            if (disposedValue) return;
		    var vl_result = new DFAppCheckerResult();
			vl_result.Address = Target;
			vl_result.Port = Port;
			vl_result.Prms = Prms;
			vl_result.Sender = this;

			try
			{
				// A discovery answer is a REPORT PDU, which the async ping marks NoError.
				if (inResultObject != null) vl_result.Success = inResultObject.transportErrorType == SnmpSendResultType.NoError;
					else vl_result.Success = false;
				vl_result.CheckResultObject = inResultObject;
				//exec
				if (vl_result.Success)  
					if (OnCheckCompletedCallback != null) OnCheckCompletedCallback(vl_result);
			}
			catch (Exception e) { }
			
		}


	}
}

using System;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using Solnedor.Prt.Snmp;

namespace Solnedor.NS.AppFinder
{
    /// <summary>
    /// snmp V2检测器
    /// Prms：com,用于保存community
    /// </summary>
    public class DFAppCheckerEngine_SnmpV2:DFAppCheckerEngine
	{
		private string app = "snmp v2";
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
			snmp.OnSnmpSendAsyncCompleted += new SnmpSendAsyncCompleted(Vl_snmp_OnSnmpSendAsyncCompleted);

			
			try
			{

				SNMPv3agent agent = new SNMPv3agent(inTarget.ToString());
				agent.community =(string) inPrms;
				agent.version = 1;
				agent.port = inPort;

				List<SNMPv3varBind> vbl_t = new List<SNMPv3varBind>();
				vbl_t.Add(new SNMPv3varBind("1.3.6.1.2.1.1.5.0", SNMPv3dataType.Null, ""));
				vbl_t.Add(new SNMPv3varBind("1.3.6.1.2.1.1.1.0", SNMPv3dataType.Null, ""));
				vbl_t.Add(new SNMPv3varBind("1.3.6.1.2.1.1.6.0", SNMPv3dataType.Null, ""));

				snmp.SnmpSendAsyncV2(agent, SNMPv3pduType.SNMP_MSG_GET, vbl_t); 
			}
			catch (Exception e) { }
		}

		public	void Vl_snmp_OnSnmpSendAsyncCompleted(DFSnmpPRT inSender, SnmpSendResult inResultObject)
		{
            if (disposedValue) return;
		    var vl_result = new DFAppCheckerResult();
			vl_result.Address = Target;
			vl_result.Port = Port;
			vl_result.Prms = Prms;
			vl_result.Sender = this;

			try 			
			{
				if (inResultObject != null) vl_result.Success = inResultObject.transportError == "";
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

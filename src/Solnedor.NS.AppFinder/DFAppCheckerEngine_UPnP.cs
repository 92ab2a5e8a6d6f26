using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Solnedor.NS.AppFinder
{
    /// <summary>
    /// UPnP检测器
    /// </summary>
    public class DFAppCheckerEngine_UPnP : DFAppCheckerEngine
    {
        private string app = "upnp";
        private string proto = "udp";
        private UdpClient udp;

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

            if (udp != null)
            {
                udp.Close();
                udp.Dispose();
            }
            udp = null;
        }

        public override void CheckAsync(IPAddress inTarget, int inPort, object inPrms, int inTimeout, DFAppChecker inSender)
        {
            base.CheckAsync(inTarget, inPort, inPrms, inTimeout, inSender);

            string vl_command = "M-SEARCH * HTTP/1.1\r\nHOST:239.255.255.250:1900\r\nMAN:\"ssdp:discover\"\r\nST:upnp:rootdevice\r\nMX:3\r\n\r\n";
            byte[] sendbdata = Encoding.UTF8.GetBytes(vl_command);
            udp = new UdpClient(inTarget.AddressFamily);
            try
            {
                IPEndPoint vl_endpoint = new IPEndPoint(inTarget, inPort);
                udp.Send(sendbdata, sendbdata.Length, vl_endpoint);
                udp.BeginReceive(new AsyncCallback(ReceiveCallback), udp);
            }
            catch (Exception e) { }

        }


        private void ReceiveCallback(IAsyncResult ar)
        {
            if (disposedValue) return;
            var vl_result = new DFAppCheckerResult();
            vl_result.Address = Target;
            vl_result.Port = Port;
            vl_result.Prms = Prms;
            vl_result.Sender = this;

            try
            {
                var vl_state = (UdpClient)ar.AsyncState;
                var ipe = new IPEndPoint(Target,Port);
                byte[] retbdata = vl_state.EndReceive(ar,ref ipe);

                vl_result.Success = retbdata.Length > 0;
                vl_result.CheckResultObject = retbdata;

                //exec
                if (vl_result.Success)
                    if (OnCheckCompletedCallback != null) OnCheckCompletedCallback(vl_result);

            }
            catch (Exception e) { }
        }
    }
}

/*
 * Sends SNMP requests over UDP and turns the replies into result objects, for v1/v2c community
 * messages and for v3 messages with optional MD5 authentication and DES privacy. Awaitable calls
 * go from SnmpSend to SnmpSendV2, or for v3 to SendV3ping and then SnmpSendV3; each of these ends
 * in Send, which blocks on a pool thread for one reply. The table walks repeat GETNEXT through
 * SnmpSend. Callback-style calls go through SendAsync, whose receive callbacks raise the
 * completion events while CloseCallback closes the socket after Timeout. lastUdp holds the newest
 * socket so that Dispose can close it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Security.Cryptography;
using Solnedor.Prt.Common;
using Solnedor.Prt.Crypto;




namespace Solnedor.Prt.Snmp
{
    /// <summary>
    /// Holds per-instance settings (Timeout, buffer size, maxMsgSize) that every send path reads.
    /// lastAgent and lastUdp are overwritten by each send, so concurrent sends on one instance
    /// share them.
    /// </summary>
    public class DFSnmpPRT : IDisposable
    {
        /// <summary>
        /// Set to the destination of the latest SendAsync or Send call.
        /// </summary>
        public SNMPv3agent lastAgent;
        /// <summary>
        /// Socket of the most recent send. Dispose closes it, which also ends a blocking Receive or
        /// a pending BeginReceive on it. Each new send replaces it, so only the latest socket can
        /// be reached from here.
        /// </summary>
        public UdpClient lastUdp; 

        /// <summary>
        /// Returns a request id in 1..6500011, because Random.Next excludes its upper bound. The
        /// async callbacks match this id against the reply's ReqID or msgID.
        /// </summary>
        public int GetNewReqID()
        {
            Random rg = new Random();
            return (rg.Next(1, 6500012));
        }


        /// <summary>
        /// Raised once per v1/v2c async send from ReceiveCallback. If CloseCallback closes the
        /// socket first, EndReceive throws and the event still fires, with transportError "No
        /// response".
        /// </summary>
        public event SnmpSendAsyncCompleted OnSnmpSendAsyncCompleted;
        /// <summary>
        /// Raised for v3 pings, and for any SendAsync target whose version is not 0 or 1. It
        /// carries either the parsed reply or a blank message marked Error.
        /// </summary>
        public event SnmpSendv3PingAsyncCompleted OnSnmpSendv3PingAsyncCompleted;

        /// <summary>
        /// Sends a GET with the reportable flag set, and ReceiveCallbackPingV3 matches the reply
        /// against vli_ReqID. Returns the socket, or null for a non-v3 target or on any failure.
        /// </summary>
        public Socket SnmpSendAsyncV3ping(SNMPv3agent dst)
        {
            int vli_ReqID = GetNewReqID();

            SNMPv3Message v3 = new SNMPv3Message(vli_ReqID);
            v3.peerAddress = dst.host;
            
            // The version check comes after the message is built, so a non-v3 target still uses up
            // a request id but sends nothing.
            if(dst.version != 3)
                return null;
            try
            {
                v3.msgGlobalData.ReportRequest = true;
                v3.msgData.plaintext.Type = SNMPv3pduType.SNMP_MSG_GET;
                return SendAsync(dst, v3.GetBytes(), vli_ReqID);
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// Fire-and-forget v1/v2c request whose result arrives through OnSnmpSendAsyncCompleted.
        /// Unlike the other send methods, it throws for a v3 target instead of returning an error
        /// result.
        /// </summary>
        public Socket SnmpSendAsyncV2(SNMPv3agent dst, SNMPv3pduType inMsgType, List<SNMPv3varBind> inVBL)
        {
            //Async method protected from exception 
            int vli_ReqID = GetNewReqID();
            if (dst.version == 3)
            {
                throw new Exception("Snmp v3 SendAsync not supported. Use await method");
            }

            SNMPv2Message r = new SNMPv2Message();
            // dst.version is copied as is, and SendAsync uses the same value to choose the receive
            // callback.
            r.msgVersion = dst.version;
            r.msgCommunity = dst.community;
            r.msgPDU.Type = inMsgType;
            r.msgPDU.VarBindList.AddRange(inVBL);

            // The same id goes to GetBytes and to SendAsync, where ReceiveCallback compares it
            // with the reply's ReqID.
            return SendAsync(dst, r.GetBytes(vli_ReqID), vli_ReqID);
        }

        /// <summary>
        /// Resolves dst.host, sends inBytes once, starts an asynchronous receive and returns the
        /// socket. ReceiveCallback handles the reply for versions 0 and 1, and
        /// ReceiveCallbackPingV3 handles every other version. On any failure the socket is closed,
        /// null is returned and no event fires.
        /// </summary>
        private Socket SendAsync(SNMPv3agent dst, byte[] inBytes, int inReqID)
        {
            //Async Base method protected from exception 
            lastAgent = dst;
            
            //UDP send
            lastUdp = new UdpClient();

            try
            {
                IPAddress ipAddress;

                // A literal address is used as is; otherwise the first DNS result is taken, which
                // may be IPv4 or IPv6. If DNS returns nothing, the IPEndPoint constructor throws
                // and the method returns null.
                if (!IPAddress.TryParse(dst.host, out ipAddress))
                {
                    IPAddress[] ipAddresses = Dns.GetHostAddresses(dst.host);
                    ipAddress = ipAddresses.FirstOrDefault<IPAddress>();
                }
                IPEndPoint dstIPEndPoint = new IPEndPoint(ipAddress, dst.port);
                // A default UdpClient is IPv4, so for an IPv6 endpoint it is replaced, before
                // anything is sent, by one created for that address family.
                if (dstIPEndPoint.AddressFamily == AddressFamily.InterNetworkV6)
                {
                    lastUdp.Close();
                    lastUdp.Dispose();
                    lastUdp = new UdpClient(dstIPEndPoint.AddressFamily);
                }


                lastUdp.Ttl = 64;// Time to live    
                // Both socket buffers are set from m_UdpBufferSize, which is 8192 bytes by
                // default.
                lastUdp.Client.ReceiveBufferSize = (int)m_UdpBufferSize;
                lastUdp.Client.SendBufferSize = (int)m_UdpBufferSize;

                

                lastUdp.Send(inBytes, inBytes.Length, dstIPEndPoint);
                // The start time is taken after the send, so CloseCallback measures Timeout from
                // the moment the datagram left.
                DateTime vldt_startAsync = DateTime.UtcNow;

                SendAsyncStateObject vlSendAsyncStateObject = new SendAsyncStateObject(lastUdp, dstIPEndPoint, vldt_startAsync,inReqID);

                if (dst.version == 1 || dst.version == 0)
                {
                    lastUdp.BeginReceive(new AsyncCallback(ReceiveCallback), vlSendAsyncStateObject);
                }
                else
                {
                    lastUdp.BeginReceive(new AsyncCallback(ReceiveCallbackPingV3), vlSendAsyncStateObject);
                }
                // Unless SendAsyncCloseByParent is set, CloseCallback is queued to close this
                // socket Timeout ms after the send. A plain SynchronizationContext posts to the
                // thread pool, so this does not block the caller. With the flag set, the socket
                // stays open until a reply arrives or Dispose closes lastUdp.
                if (!SendAsyncCloseByParent) syncContext.Post(new SendOrPostCallback(CloseCallback), vlSendAsyncStateObject);
                // Returns the Socket under lastUdp, which CloseCallback or the receive callback
                // closes later.
                return lastUdp.Client;
            }
            catch (Exception ex)
            {
                lastUdp.Close();
                lastUdp.Dispose();
                return null;
            }

        }

        /// <summary>
        /// Waits out whatever remains of Timeout since state.startAsync, then closes the socket,
        /// which ends a BeginReceive that is still pending. Example: with Timeout 4000 and 150 ms
        /// already elapsed, it waits 3850 ms; if 4000 ms or more have passed, it closes at once.
        /// </summary>
        private async void CloseCallback(Object inState)
        {
            //For async method safe closed Datagram Socket
            //Protected from exception
            try
            {
                SendAsyncStateObject state = inState as SendAsyncStateObject;
                DateTime vldt_current = DateTime.UtcNow;
                TimeSpan vl_ts = vldt_current - state.startAsync;
                if(vl_ts.TotalMilliseconds < Timeout)
                    await Task.Delay(Timeout - (int)vl_ts.TotalMilliseconds);

                state.udp.Close();
                state.udp.Dispose();
            }
            catch (Exception ex)
            {
                
            }
            

        }
        /// <summary>
        /// Completes a v1/v2c async send. It reads the datagram, checks that it parses and carries
        /// the sent request id, then fills an SnmpSendResult. The result starts as an Error with
        /// "No response". Every failure path (socket closed by CloseCallback, parse failure, id
        /// mismatch) leaves it that way, and the finally block still raises
        /// OnSnmpSendAsyncCompleted. After Dispose it returns at once, without raising the event or
        /// closing the socket.
        /// </summary>
        private void ReceiveCallback(IAsyncResult ar)
        {
            if (disposedValue)
                return;

            SendAsyncStateObject vlAsyncState = (SendAsyncStateObject)ar.AsyncState;

            int vli_ReqID = vlAsyncState.reqID;
            UdpClient udp = vlAsyncState.udp;
            IPEndPoint remoteEndpoint = vlAsyncState.remoteEndPoint;
            SendResult vlSendResult = new SendResult();

            SnmpSendResult ret = new SnmpSendResult();
            SNMPv2Message vlSnmpV2Msg = new SNMPv2Message();
            ret.transportError = "No response";
            ret.transportErrorType = SnmpSendResultType.Error;
            ret.peerAddress = remoteEndpoint.ToString();
            vlSendResult.address = remoteEndpoint.ToString();

            try
            {
                // EndReceive updates remoteEndpoint to the sender, but the result keeps the
                // address captured before the receive.
                vlSendResult.buff = udp.EndReceive(ar, ref remoteEndpoint);

                // IsCompleteAnswer accepts any reply that parses as v2 or v3, so this step only
                // filters out datagrams that cannot be parsed.
                if (IsCompleteAnswer(vlSendResult))
                {
                    vlSendResult.error = 0;
                    vlSendResult.errorMessage = "";
                }   
                else
                {
                    throw new Exception("Incomplete response");
                }

                vlSnmpV2Msg = new SNMPv2Message(vlSendResult.buff);
                
                // A reply carrying a different request id is handled exactly like no response.
                if (vlSnmpV2Msg.msgPDU.ReqID != vli_ReqID) throw new Exception("Wrong response ID");

                ret.peerAddress = vlSendResult.address;
                ret.transportError = "";
                ret.transportErrorType = SnmpSendResultType.NoError;
                // This path does not look at msgPDU.Error, so an agent error status still gives
                // NoError together with the returned bindings.
                ret.VarBindList = vlSnmpV2Msg.msgPDU.VarBindList;

                udp.Close();
                udp.Dispose();
            }
            catch (Exception ex)
            {
                udp.Close();
                udp.Dispose();
            }
            finally
            {
                if (OnSnmpSendAsyncCompleted != null) OnSnmpSendAsyncCompleted(this, ret);
            }

        }
        /// <summary>
        /// Completes a v3 ping by parsing the reply. When its msgID equals the sent id, the reply
        /// goes to the event with peerAddress set. Otherwise the event receives a blank message
        /// marked Error with the target address. A parse failure ends up in the catch, just like a
        /// closed socket.
        /// </summary>
        private void ReceiveCallbackPingV3(IAsyncResult ar)
        {
            //Async method protected from exception
            if (disposedValue)
                return;

            SendAsyncStateObject vlAsyncState = (SendAsyncStateObject)ar.AsyncState;

            int vli_ReqID = vlAsyncState.reqID;
            UdpClient udp = vlAsyncState.udp;
            IPEndPoint remoteEndpoint = vlAsyncState.remoteEndPoint;


            SNMPv3Message vlSnmpV3Msg = new SNMPv3Message();
            vlSnmpV3Msg.transportErrorType = SnmpSendResultType.Error;
            vlSnmpV3Msg.peerAddress = remoteEndpoint.ToString();

            try
            {
                byte[] vlReceiveBytes = udp.EndReceive(ar, ref remoteEndpoint);
                SNMPv3Message vlReply = new SNMPv3Message(vlReceiveBytes);
                if (vlReply.msgGlobalData.msgID != vli_ReqID) throw new Exception("Wrong response ID");
                vlReply.peerAddress = remoteEndpoint.ToString();
                vlSnmpV3Msg = vlReply;

                udp.Close();
                udp.Dispose();
            }
            catch (Exception ex)
            {
                udp.Close();
                udp.Dispose();
            }
            finally
            {
                if (OnSnmpSendv3PingAsyncCompleted != null) OnSnmpSendv3PingAsyncCompleted(this, vlSnmpV3Msg);
            }

        }


        /// <summary>
        /// Awaitable request to one target that returns the bindings and error fields in an
        /// SnmpSendResult. For v3 it first runs SendV3ping to learn the agent's engine parameters,
        /// then reuses that reply as the template for the real request, so each v3 call costs at
        /// least two round trips. Every other version goes to SnmpSendV2.
        /// </summary>
        public async Task<SnmpSendResult> SnmpSend(SNMPv3agent dst, SNMPv3pduType inMsgType, List<SNMPv3varBind> inVBL)
        {
            //Totally protected from exception
            SnmpSendResult ret = new SnmpSendResult();
            ret.peerAddress = dst.host;

            if (dst.version == 3)
            {
                //V3
                SNMPv3Message vlV3pingResult = await SendV3ping(dst);
                
                // When the discovery reply has engine time 0, one more report-flagged empty GET
                // goes through SnmpSendV3, and its reply becomes the template. The fields copied
                // into ret here are overwritten by the main request below, so only the main
                // request's outcome is returned.
                if(vlV3pingResult.msgSecurityParametersSeq.msgAuthoritativeEngineTime == 0)
                {
                    //Refresh enginID and other SNMP v3 connection params
                    //выполнение перед любой операцией get set
                    vlV3pingResult.msgGlobalData.ReportRequest = true;
                    vlV3pingResult = await SnmpSendV3(vlV3pingResult, dst, SNMPv3pduType.SNMP_MSG_GET, new List<SNMPv3varBind>());
                    ret.VarBindList = vlV3pingResult.msgData.plaintext.VarBindList;
                    ret.transportErrorType = vlV3pingResult.transportErrorType;
                    ret.transportError = vlV3pingResult.transportError;
                    ret.transportErrorPrm = vlV3pingResult.transportErrorPrm;

                }

                vlV3pingResult.msgGlobalData.ReportRequest = true;
                // SnmpSendV3 sets Type again and also replaces this template's bindings, request
                // id, user and flags.
                vlV3pingResult.msgData.plaintext.Type = inMsgType;

                vlV3pingResult = await SnmpSendV3(vlV3pingResult, dst, inMsgType, inVBL);
                ret.VarBindList = vlV3pingResult.msgData.plaintext.VarBindList;
                ret.transportErrorType = vlV3pingResult.transportErrorType;
                ret.transportError = vlV3pingResult.transportError;
                ret.transportErrorPrm = vlV3pingResult.transportErrorPrm;
                
            }
            else
            {
                //V2
                SNMPv2Message vlSNMPv2Result = await SnmpSendV2(dst, inMsgType, inVBL);
                ret.VarBindList = vlSNMPv2Result.msgPDU.VarBindList;
                ret.transportErrorType = vlSNMPv2Result.transportErrorType;
                ret.transportError = vlSNMPv2Result.transportError;
                ret.transportErrorPrm = vlSNMPv2Result.transportErrorPrm;
            }

            // Nothing is caught here, because SendV3ping, SnmpSendV2 and SnmpSendV3 report failure
            // through their transport fields.
            return ret;
        }

        /// <summary>
        /// Sends a report-flagged GET, built from a default SNMPv3Message, through the blocking
        /// Send and parses the reply. The reply, normally a report, supplies the engine id, boots
        /// and time that SnmpSendV3 needs. On failure it returns the unsent request with
        /// transportErrorType Error and the exception text. The reply's msgID is not compared here.
        /// </summary>
        public async Task<SNMPv3Message> SendV3ping(SNMPv3agent dst) 
        {
            //Totally protected from exception 
            SNMPv3Message v3 = new SNMPv3Message();
            v3.peerAddress = dst.host;
            try
            {
                v3.msgGlobalData.ReportRequest = true;
                v3.msgData.plaintext.Type = SNMPv3pduType.SNMP_MSG_GET;
                SendResult vlSendResult = await Send(dst, v3.GetBytes());
                if (vlSendResult.error != 0) throw new Exception(vlSendResult.errorMessage);

                v3 = new SNMPv3Message(vlSendResult.buff);
                v3.peerAddress = vlSendResult.address;
                return v3;
            }
            catch (Exception ex)
            {
                v3.transportErrorType = SnmpSendResultType.Error;
                v3.transportError = ex.Message;
                v3.transportErrorPrm = "";
                return v3;

            }
        }
        
        /// <summary>
        /// Accepts a datagram if it parses as an SNMPv2Message without an Error transport type, or
        /// failing that as an SNMPv3Message without one. Anything that throws in both parsers gives
        /// false.
        /// </summary>
        private bool IsCompleteAnswer(SendResult inAnswer)
        {
            try
            {
                SNMPv2Message vlSNMPv2 = new SNMPv2Message(inAnswer.buff);
                if (vlSNMPv2.transportErrorType == SnmpSendResultType.Error)
                    throw new Exception("error v2");
                return true;
            }
            catch
            {
                try
                {
                    SNMPv3Message vlSNMPv3 = new SNMPv3Message(inAnswer.buff);
                    if (vlSNMPv3.transportErrorType == SnmpSendResultType.Error)
                        throw new Exception("error v3");
                    return true;
                }
                catch (Exception ex3)
                {
                    return false;
                }
            }

        }
        /// <summary>
        /// Walks the subtree under inRoot with one GETNEXT per row, feeding each returned OID back
        /// as the next request. It stops on a transport error, an empty reply, the first OID
        /// outside inRoot + ".", or an OID equal to the one just sent. Example: root
        /// 1.3.6.1.2.1.2.2 gives rows such as 1.3.6.1.2.1.2.2.1.1.1 and stops at the first OID that
        /// lacks that prefix. Rows gathered before an exception are still returned.
        /// </summary>
        public async Task<List<SnmpTableRow>> SnmpGetTable(SNMPv3agent dst, string inRoot)
        {
            //Totally protected from exception
            List<SnmpTableRow> vlSnmpTableRows = new List<SnmpTableRow>();
            List<SNMPv3varBind> vbl = new List<SNMPv3varBind>();
            
            SnmpSendResult vlV3BackRes = new SnmpSendResult();
            string vl_prev = inRoot;

            try
            {
                while (true)
                {
                    vbl.Clear();
                    vbl.Add(new SNMPv3varBind(vl_prev, SNMPv3dataType.Null, ""));

                    vlV3BackRes = await SnmpSend(dst, SNMPv3pduType.SNMP_MSG_GETNEXT, vbl);
                    // A v3 report sets transportError and so ends the walk. An SNMP error status
                    // has already been turned into a transport error by SnmpSendV2 or SnmpSendV3.
                    if(vlV3BackRes.transportError != "" || vlV3BackRes.VarBindList.Count() <= 0)
                    {
                        break;
                    }

                    // The trailing dot keeps a sibling such as 1.3.6.1.2.1.2.20 from matching the
                    // root 1.3.6.1.2.1.2.2.
                    if (!vlV3BackRes.VarBindList.FirstOrDefault<SNMPv3varBind>().OID.StartsWith(inRoot+"."))
                    {
                        //Go out from "converge object"
                        break;
                    }

                    if(vl_prev == vlV3BackRes.VarBindList.FirstOrDefault<SNMPv3varBind>().OID)
                    {
                        //Protection from infinity loop
                        break;
                    }

                    vl_prev = vlV3BackRes.VarBindList.FirstOrDefault<SNMPv3varBind>().OID;
                    vlSnmpTableRows.Add(new SnmpTableRow(vlV3BackRes.VarBindList.FirstOrDefault<SNMPv3varBind>().OID,
                                                            vlV3BackRes.VarBindList.FirstOrDefault<SNMPv3varBind>().Value,
                                                            vlV3BackRes.VarBindList.FirstOrDefault<SNMPv3varBind>().InnerBytes));
                }
                
                return vlSnmpTableRows;
            }
            catch (Exception ex)
            {
                return vlSnmpTableRows;
            }

        }
        /// <summary>
        /// Same walk as SnmpGetTable, but it stops after inMaxCount rows; zero or a negative value
        /// means no limit.
        /// </summary>
        public async Task<List<SnmpTableRow>> SnmpGetTableEx(SNMPv3agent dst, string inRoot, int inMaxCount)
        {
            //Totally protected from exception
            List<SnmpTableRow> vlSnmpTableRows = new List<SnmpTableRow>();
            List<SNMPv3varBind> vbl = new List<SNMPv3varBind>();

            SnmpSendResult vlV3BackRes = new SnmpSendResult();
            string vl_prev = inRoot;
            int localCount = 0;

            try
            {
                while (true)
                {
                    vbl.Clear();
                    vbl.Add(new SNMPv3varBind(vl_prev, SNMPv3dataType.Null, ""));

                    vlV3BackRes = await SnmpSend(dst, SNMPv3pduType.SNMP_MSG_GETNEXT, vbl);
                    if (vlV3BackRes.transportError != "" || vlV3BackRes.VarBindList.Count() <= 0)
                    {
                        break;
                    }

                    
                    if (!vlV3BackRes.VarBindList.FirstOrDefault<SNMPv3varBind>().OID.StartsWith(inRoot + "."))
                    {
                        //Go out from "converge object"
                        break;
                    }

                    if (vl_prev == vlV3BackRes.VarBindList.FirstOrDefault<SNMPv3varBind>().OID)
                    {
                        //Protection from infinity loop
                        break;
                    }

                    vl_prev = vlV3BackRes.VarBindList.FirstOrDefault<SNMPv3varBind>().OID;
                    vlSnmpTableRows.Add(new SnmpTableRow(vlV3BackRes.VarBindList.FirstOrDefault<SNMPv3varBind>().OID,
                                                            vlV3BackRes.VarBindList.FirstOrDefault<SNMPv3varBind>().Value,
                                                            vlV3BackRes.VarBindList.FirstOrDefault<SNMPv3varBind>().InnerBytes));
                    localCount++;
                    // Example: with inMaxCount 3, at most three rows come back even when the
                    // subtree holds more.
                    if(inMaxCount > 0 && localCount >= inMaxCount)
                    {
                        break;
                    }
                }

                return vlSnmpTableRows;
            }
            catch (Exception ex)
            {
                return vlSnmpTableRows;
            }

        }


        /// <summary>
        /// Blocking request and response on a pool thread. It resolves the host as SendAsync does,
        /// sends inBytes, waits up to Timeout ms for one datagram and returns it in a SendResult.
        /// Failures, including a receive timeout, a DNS failure or a reply rejected by
        /// IsCompleteAnswer, come back as error -1 with the exception message instead of throwing.
        /// The first datagram received is taken as the reply, without checking its request id.
        /// </summary>
        private async Task<SendResult> Send(SNMPv3agent dst, byte[] inBytes)
        {
            //Totally protected from exception
            lastAgent = dst;
            return await Task.Run(() =>
                {
                    SendResult vlSendResult = new SendResult();
                    vlSendResult.address = dst.host;

                    UdpClient udp = new UdpClient();
                    lastUdp = udp; //For Dispose if parent close this

                    try
                    {
                        IPAddress ipAddress;

                        if (!IPAddress.TryParse(dst.host, out ipAddress))
                        {
                            IPAddress[] ipAddresses = Dns.GetHostAddresses(dst.host);
                            ipAddress = ipAddresses.FirstOrDefault<IPAddress>();
                        }

                        IPEndPoint dstIPEndPoint = new IPEndPoint(ipAddress, dst.port);
                        if (dstIPEndPoint.AddressFamily == AddressFamily.InterNetworkV6)
                        {
                            udp.Close();
                            udp = new UdpClient(dstIPEndPoint.AddressFamily);
                            lastUdp = udp;
                        }
                        udp.Ttl = 64;// Time to live    
                        udp.Client.ReceiveBufferSize = (int)m_UdpBufferSize;
                        // ReceiveTimeout turns a silent agent into a SocketException after Timeout
                        // ms (4000 by default), and the catch reports it as error -1.
                        udp.Client.ReceiveTimeout = this.Timeout;
                        udp.Send(inBytes, inBytes.Length, dstIPEndPoint);
                        vlSendResult.buff = udp.Receive(ref dstIPEndPoint);

                        if(IsCompleteAnswer(vlSendResult))
                        {
                            vlSendResult.error = 0;
                            vlSendResult.errorMessage = "";
                        }   
                        else
                        {
                            udp.Close();
                            throw new Exception("Incomplete response");
                        }

                        udp.Close();
                        udp.Dispose();
                        return vlSendResult;
                    }
                    catch (Exception ex)
                    {
                        udp.Close();
                        udp.Dispose();
                        vlSendResult.error = -1;
                        vlSendResult.errorMessage = ex.Message;
                        return vlSendResult;
                    }
                });


        }



        /// <summary>
        /// Builds a v1/v2c message from dst's version and community, sends it through Send and
        /// parses the reply. A nonzero PDU error status comes back as Error, with the status name
        /// in transportErrorPrm. On any failure, ret is whichever message was assigned last: the
        /// request or the parsed reply.
        /// </summary>
        private async Task<SNMPv2Message> SnmpSendV2(SNMPv3agent dst, SNMPv3pduType inMsgType, List<SNMPv3varBind> inVBL)
        {
            //Totally protected from exception
            int vli_ReqID = GetNewReqID();
            SNMPv2Message ret = new SNMPv2Message();
            try
            {
                ret.msgVersion = dst.version;

                ret.msgCommunity = dst.community;
                ret.msgPDU.Type = inMsgType;
                ret.msgPDU.VarBindList.AddRange(inVBL);

                SendResult vlResult = await Send(dst, ret.GetBytes(vli_ReqID));
                if (vlResult.error != 0) throw new Exception(vlResult.errorMessage);
                ret = new SNMPv2Message(vlResult.buff);
                ret.peerAddress = vlResult.address;

                if (ret.msgPDU.Error != SNMPv3pduError.SNMP_ERR_NOERROR)
                {
                    ret.transportErrorPrm = ret.msgPDU.Error.ToString();
                    throw new Exception("SNMP error");
                }
                ret.transportErrorType = SnmpSendResultType.NoError;
                return ret;

            }
            catch (Exception ex)
            {
                ret.transportErrorType = SnmpSendResultType.Error;
                ret.transportError = ex.Message;
                return ret;
            }
        }
        /// <summary>
        /// Turns the template srcMsg (a discovery reply carrying engine id, boots and time) into a
        /// request for dst and runs one exchange. Order matters: the scoped PDU is filled first,
        /// then encrypted when privacy is on, and only then is the whole message hashed, so the
        /// digest covers the encrypted bytes. The reply is decrypted with the same key. A report
        /// PDU comes back as Report, and a nonzero error status becomes Error.
        /// </summary>
        private async Task<SNMPv3Message> SnmpSendV3(SNMPv3Message srcMsg, SNMPv3agent dst, SNMPv3pduType inMsgType, List<SNMPv3varBind> inVBL)
        {
            //Totally protected from exception
            SNMPv3Message ret = srcMsg;
            try
            {
                int vli_ReqID = GetNewReqID();
                ret.msgSecurityParametersSeq.msgUserName = dst.userName;
                ret.msgGlobalData.ReportRequest = true;
                ret.msgGlobalData.msgMaxSize = maxMsgSize;

                ret.msgData.plaintext.contextName = dst.context;
                ret.msgData.plaintext.ReqID = vli_ReqID;
                ret.msgData.plaintext.Type = inMsgType;
                if (ret.msgData.plaintext.Type == SNMPv3pduType.SNMP_MSG_GETBULK)
                {
                    // For GETBULK, the error-status and error-index fields hold non-repeaters and
                    // max-repetitions. This requests 0 non-repeaters and up to 4 repetitions.
                    ret.msgData.plaintext.Error = SNMPv3pduError.SNMP_ERR_NOERROR; //non-repeaters
                    ret.msgData.plaintext.ErrorIndex = 4; //max-repetitions
                }


                // Digest and salt are emptied so that a reused template does not carry the
                // previous message's values into this one.
                ret.msgSecurityParametersSeq.MD5digest = new byte[0];
                ret.msgSecurityParametersSeq.salt = new byte[0];

                ret.msgData.plaintext.VarBindList.Clear();
                ret.msgData.plaintext.VarBindList.AddRange(inVBL);
                // msgFlags takes dst.secLevel. The blocks below test it for authPriv and
                // authNoPriv, and any other level is sent without a digest or encryption.
                ret.msgGlobalData.msgFlags = dst.secLevel;

                //crypt
                //pwd priv to key(DES)
                byte[] bytePrivKey = new byte[0];
                if (ret.msgGlobalData.msgFlags == SNMPv3secLevel.authPriv)
                {
                    // A 32-character password that decodes to 16 bytes is used directly as a
                    // localized hex key. Any other value is hashed by PwdToKeyMD5 against the
                    // agent's engine id. Example: "00112233445566778899aabbccddeeff" is taken as
                    // 16 raw bytes.
                    if (dst.pwdPriv.Length == 32 && DFHelperPRT.HexStringToByteArray(dst.pwdPriv, false).Length == 16)
                        bytePrivKey = DFHelperPRT.HexStringToByteArray(dst.pwdPriv, false);
                    else
                        bytePrivKey = PwdToKeyMD5(Encoding.UTF8.GetBytes(dst.pwdPriv), ret.msgSecurityParametersSeq.msgAuthoritativeEngineID);

                    // Engine boots come from the template, that is, from the discovery reply.
                    DESreturn desRet = encryptDES(bytePrivKey, ret.msgData.GetBytes(false),
                                                    ret.msgSecurityParametersSeq.msgAuthoritativeEngineBoots);

                    ret.msgSecurityParametersSeq.salt = desRet.salt;
                    ret.msgData.encryptedPDU = new SNMPv3octetString(desRet.encryptedData.ToList<byte>());
                }


                byte[] byteAuthKey = new byte[0];
                if (ret.msgGlobalData.msgFlags == SNMPv3secLevel.authPriv || ret.msgGlobalData.msgFlags == SNMPv3secLevel.authNoPriv)
                {
                    if (dst.pwdAuth.Length == 32 && DFHelperPRT.HexStringToByteArray(dst.pwdAuth, false).Length == 16)
                        byteAuthKey = DFHelperPRT.HexStringToByteArray(dst.pwdAuth, false);
                    else
                        byteAuthKey = PwdToKeyMD5(Encoding.UTF8.GetBytes(dst.pwdAuth), ret.msgSecurityParametersSeq.msgAuthoritativeEngineID);

                    // GetBytes has to see a 12-byte field here so the hashed bytes have the same
                    // layout as the bytes sent. The computed HMAC then takes its place.
                    ret.msgSecurityParametersSeq.MD5digest = new byte[12];
                    ret.msgSecurityParametersSeq.MD5digest = GetMD5digest(byteAuthKey, ret.GetBytes());
                }


                SendResult vlResult = await Send(dst, ret.GetBytes());
                if (vlResult.error != 0) throw new Exception(vlResult.errorMessage);

                // Whether to decrypt is decided by the reply's own flags, and decryption uses the
                // key derived for the request.
                ret = new SNMPv3Message(vlResult.buff);
                ret.peerAddress = vlResult.address;

                //Decrypt
                if (ret.msgGlobalData.msgFlags == SNMPv3secLevel.authPriv)
                {
                    byte[] tmp_decr = decryptDES(bytePrivKey, ret.msgData.encryptedPDU.Value, ret.msgSecurityParametersSeq.salt);
                    ret.msgData.plaintext = new ScopedPDU(tmp_decr);
                }
                //All info to report
                if (ret.msgData.plaintext.Type == SNMPv3pduType.SNMP_MSG_REPORT)
                {
                    if(ret.msgData.plaintext.VarBindList.Count() > 0)
                        ret.transportErrorPrm = ret.msgData.plaintext.VarBindList.FirstOrDefault<SNMPv3varBind>().OID 
                                                + " = " + SNMPv3helper.SNMPv3getReportString(ret.msgData.plaintext.VarBindList.FirstOrDefault<SNMPv3varBind>().OID);
                    ret.transportErrorType = SnmpSendResultType.Report;
                    ret.transportError = "Report received";
                    return ret;
                }


                if (ret.msgData.plaintext.Error != SNMPv3pduError.SNMP_ERR_NOERROR)
                {
                    ret.transportErrorPrm = ret.msgData.plaintext.Error.ToString();
                    throw new Exception("SNMP error");
                }
                return ret;

            }
            catch (Exception ex)
            {
                ret.transportErrorType = SnmpSendResultType.Error;
                ret.transportError = ex.Message;
                return ret;
            }
        }

        
        // RFC 3414 8.1.1: DES-CBC with the first 8 key bytes; the last 8 are the pre-IV, XORed with
        // the salt (engine boots, then a local counter), which goes out as the privacy parameter.
        DESreturn encryptDES(byte[] encryptKey, byte[] dataToEncrypt, int EngineBoots)
        {
            DESreturn ret = new DESreturn();
            // local32 starts at a random value and is advanced atomically, so successive
            // encryptions get different low salt halves until the counter wraps. On a
            // little-endian machine the reversals make both halves big-endian: boots 5 and counter
            // 7 give 00 00 00 05 00 00 00 07.
            int vli_local = Interlocked.Increment(ref local32);
            ret.salt = BitConverter.GetBytes(EngineBoots).Reverse().Concat(BitConverter.GetBytes(vli_local).Reverse()).ToArray();
            // The plaintext is zero-padded up to a multiple of 8 because the cipher runs with
            // PaddingMode.None. Example: 45 bytes become 48.
            byte[] padded = new byte[(dataToEncrypt.Length + 7) / 8 * 8];
            Array.Copy(dataToEncrypt, padded, dataToEncrypt.Length);
            using (DES des = CreateDES(encryptKey, ret.salt))
                ret.encryptedData = des.CreateEncryptor().TransformFinalBlock(padded, 0, padded.Length);
            return ret;
        }
        byte[] decryptDES(byte[] decryptKey, byte[] dataToDencrypt, byte[] salt)
        {
            // Trailing bytes beyond a multiple of 8 are ignored, so 50 ciphertext bytes decrypt as
            // 48. The decrypted PDU keeps its zero padding.
            using (DES des = CreateDES(decryptKey, salt))
                return des.CreateDecryptor().TransformFinalBlock(dataToDencrypt, 0, dataToDencrypt.Length - dataToDencrypt.Length % 8);
        }
        static DES CreateDES(byte[] privKey, byte[] salt)
        {
            DES des = DES.Create();
            des.Mode = CipherMode.CBC;
            des.Padding = PaddingMode.None;
            des.Key = privKey.Take(8).ToArray();
            // Each pre-IV byte is XORed with the matching salt byte. salt therefore needs at least
            // 8 bytes, and privKey needs 16 for the IV to reach 8 bytes.
            des.IV = privKey.Skip(8).Take(8).Select((b, i) => (byte)(b ^ salt[i])).ToArray();
            return des;
        }
        // RFC 3414 A.2.1: MD5 over 1 MiB of the repeated password, localised with the engine ID.
        byte[] PwdToKeyMD5(byte[] password, byte[] EngineID)
        {
            // password must not be empty, because each byte is password[i % password.Length].
            // Example: an 8-byte password repeats 131072 times.
            byte[] stream = new byte[1048576];
            for (int i = 0; i < stream.Length; i++) stream[i] = password[i % password.Length];
            using (MD5 md5 = MD5.Create())
            {
                byte[] ku = md5.ComputeHash(stream);
                // Wrapping the engine id between two copies of the first hash gives a different
                // key for each agent from the same password.
                return md5.ComputeHash(ku.Concat(EngineID).Concat(ku).ToArray());
            }
        }

        // HMAC-MD5-96 over the whole message, built with 12 zero bytes in the digest field.
        byte[] GetMD5digest(byte[] authKey, byte[] WholeMsg)
        {
            using (HMACMD5 hmac = new HMACMD5(authKey))
                return hmac.ComputeHash(WholeMsg).Take(12).ToArray();
        }


        /// <summary>
        /// Carries what a receive callback or CloseCallback needs: the socket to close, the
        /// endpoint for the peer address, the send time for the timeout and the request id to
        /// match.
        /// </summary>
        private class SendAsyncStateObject
        {
            public int reqID;
            public UdpClient udp;
            public IPEndPoint remoteEndPoint;
            public DateTime startAsync;

            public SendAsyncStateObject(UdpClient inUdp, IPEndPoint inRemoteEndPoint, DateTime inStartAsync, int inReqID)
            {
                udp = inUdp;
                remoteEndPoint = inRemoteEndPoint;
                startAsync = inStartAsync;
                reqID = inReqID;

            }
        }


        /// <summary>
        /// Seeds the low half of the DES salt; encryptDES increments it before each use.
        /// </summary>
        private int local32 = (new Random()).Next();
        /// <summary>
        /// Sent as msgMaxSize in every v3 request that SnmpSendV3 builds.
        /// </summary>
        private int maxMsgSize = 8192;

        //RTO
        public int Timeout = 4000; // 4 seconds full RTT timeout
        //RTO

        public uint m_UdpBufferSize = 8192;
        /// <summary>
        /// When true, SendAsync does not schedule CloseCallback, and the socket is left for the
        /// receive callback or Dispose to close.
        /// </summary>
        public bool SendAsyncCloseByParent = false;


        /// <summary>
        /// A plain SynchronizationContext, whose Post runs the callback on the thread pool.
        /// </summary>
        private SynchronizationContext syncContext = new SynchronizationContext();


        #region IDisposable Support
        /// <summary>
        /// Both receive callbacks check this so that, after Dispose, they return without touching
        /// the socket or raising events.
        /// </summary>
        private bool disposedValue = false;

        #endregion

        public void Dispose()
        {
            Dispose(true);
        }

        //Do not forget unregister external event handler when overriden and calling this base method
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // Removes every subscribed handler from both events, one delegate at a time,
                    // from a snapshot of the invocation list.
                    if(OnSnmpSendAsyncCompleted?.GetInvocationList() is Delegate[] delegates && delegates.Length != 0)
                    {
                        // Look for delegates added
                        foreach (var d in delegates)
                            OnSnmpSendAsyncCompleted -= d as SnmpSendAsyncCompleted;
                    }

                    if (OnSnmpSendv3PingAsyncCompleted?.GetInvocationList() is Delegate[] delegates1 && delegates1.Length != 0)
                    {
                        // Look for delegates added
                        foreach (var d in delegates1)
                            OnSnmpSendv3PingAsyncCompleted -= d as SnmpSendv3PingAsyncCompleted;
                    }

                    // Only the most recent socket is closed; earlier sockets are left to their
                    // callbacks or to CloseCallback.
                    lastUdp?.Close();
                    lastUdp?.Dispose();
                    lastUdp = null;

                }

                disposedValue = true;
            }
        }

    }
}

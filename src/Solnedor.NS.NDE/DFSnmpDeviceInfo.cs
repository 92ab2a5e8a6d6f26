/*
 * Polls one SNMP agent for system information, interface data, IP addresses, bandwidth and
 * storage, and keeps the results on a single DFSnmpDeviceInfo object. Each Update method builds a
 * var-bind list, sends it through a new DFSnmpPRT against SnmpAgent, copies the answers into
 * properties or list items, then raises OnUpdateProgressAir and/or OnUpdateCompletedAir. Some
 * calls must come first: UpdateSnmpHeader fills IfCount, which UpdateIfIndexList parses.
 * UpdateIfIndexList fills SnmpInterfaces, which UpdateIfTable, UpdateIpAddresses and UpdateBWUsage
 * walk. UpdateDiskIndexList must run before UpdateDiskTable. Errors are kept in LastError or
 * swallowed, so callers read state rather than catching exceptions.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Net;
using System.Net.Sockets;
using System.Diagnostics;
using System.Linq;
using System.Reflection; //MethodInfo;
using System.Runtime.InteropServices; //DllImport
using System.ComponentModel;
using Newtonsoft.Json; //JsonProperty
//internal
using Solnedor.Prt.Snmp; //DFSnmpPRT

namespace Solnedor.NS.NDE
{
	/// <summary>
	/// SnmpAgent must be assigned before any Update method runs, because every request is sent to
	/// it.
	/// </summary>
	public class DFSnmpDeviceInfo
	{
		//main json object
		public SNMPv3agent SnmpAgent;
		public string Name { get; set; }
		/// <summary>
		/// Starts as "No data" so LastError reads non-empty until an update method resets it to "".
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _lastError = "No data";
		public string LastError { get { return _lastError; } set { _lastError = value; } }
		public string Description { get; set; }
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _objectID;
		/// <summary>
		/// Write-only, like SysUptime, so UpdateSnmpHeader2 stores its value but this class exposes
		/// no getter for it.
		/// </summary>
		public string ObjectID { set { _objectID = value; } }
		public string Contact { get; set; }
		public string Location { get; set; }
		public string SysServices { get; set; }
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _sysUptime;
		public string SysUptime { set { _sysUptime = value; } }
		/// <summary>
		/// Kept as the raw string the agent returns; UpdateIfIndexList passes it to int.Parse, so
		/// it must hold a number by then.
		/// </summary>
		public string IfCount { get; set; }
		/// <summary>
		/// Starts as "" so UpdateSnmpHeader4's loopback check and readers see an empty string, not
		/// null, when no address was found.
		/// </summary>
		public string SystemIP { get; set; } = "";
		public string SystemMAC { get; set; } = "";
		public event DFSnmpDeviceUpdateProgressEventHandler OnUpdateProgressAir;
		public event DFSnmpDeviceUpdateCompletedProgressEventHandler OnUpdateCompletedAir;

		//Update SNMP header
		public virtual async Task UpdateSnmpHeader()
		{
			// Reset at the start so a failure in this run is not mixed with an older message.
			LastError = "";
			try
			{
				List<SNMPv3varBind> vl_VBL = new List<SNMPv3varBind>();
				vl_VBL.Add(new SNMPv3varBind("1.3.6.1.2.1.1.5.0", SNMPv3dataType.OctetString, ""));
				vl_VBL.Add(new SNMPv3varBind("1.3.6.1.2.1.1.6.0", SNMPv3dataType.OctetString, ""));
				vl_VBL.Add(new SNMPv3varBind("1.3.6.1.2.1.1.4.0", SNMPv3dataType.OctetString, ""));
				vl_VBL.Add(new SNMPv3varBind("1.3.6.1.2.1.2.1.0", SNMPv3dataType.OctetString, ""));
				DFSnmpPRT vl_snmp = new DFSnmpPRT();
				// The four results come back in request order, so indexes 0..3 below match the
				// four binds above.
				SnmpSendResult vl_response = await vl_snmp.SnmpSend(SnmpAgent, SNMPv3pduType.SNMP_MSG_GET, vl_VBL);
				// Only a transport error is checked here. The progress and completed events still
				// fire on failure, with LastError set from transportErrorPrm.
				if (vl_response.transportErrorType == SnmpSendResultType.NoError)
				{
					LastError = "";
					Name = vl_response.VarBindList[0].Value;
					Location = vl_response.VarBindList[1].Value;
					Contact = vl_response.VarBindList[2].Value;
					IfCount = vl_response.VarBindList[3].Value;
				}
				else LastError = vl_response.transportErrorPrm;
				if (OnUpdateProgressAir != null) 
					OnUpdateProgressAir(DFSnmpDeviceUpdateType.Header, vl_response, this);
				if (OnUpdateCompletedAir != null) 
					OnUpdateCompletedAir(DFSnmpDeviceUpdateType.Header, this);
			}
			catch (Exception E) { LastError = E.Message; }
		}

		//Update SNMP header 2
		public virtual async Task UpdateSnmpHeader2()
		{
			LastError = "";
			try
			{
				List<SNMPv3varBind> vl_VBL = new List<SNMPv3varBind>();
				vl_VBL.Add(new SNMPv3varBind("1.3.6.1.2.1.1.1.0", SNMPv3dataType.OctetString, ""));
				vl_VBL.Add(new SNMPv3varBind("1.3.6.1.2.1.1.3.0", SNMPv3dataType.OctetString, ""));
				vl_VBL.Add(new SNMPv3varBind("1.3.6.1.2.1.1.2.0", SNMPv3dataType.OctetString, ""));
				DFSnmpPRT vl_snmp = new DFSnmpPRT();
				// Index 0 goes to Description, 1 to SysUptime and 2 to ObjectID, following the
				// order the binds were added.
				SnmpSendResult vl_response = await vl_snmp.SnmpSend(SnmpAgent, SNMPv3pduType.SNMP_MSG_GET, vl_VBL);
				if (vl_response.transportErrorType == SnmpSendResultType.NoError)
				{
					LastError = "";
					Description = vl_response.VarBindList[0].Value;
					SysUptime = vl_response.VarBindList[1].Value;
					ObjectID = vl_response.VarBindList[2].Value;
				}
				else LastError = vl_response.transportErrorPrm;
				if (OnUpdateProgressAir != null) 
					OnUpdateProgressAir(DFSnmpDeviceUpdateType.Header2, vl_response, this);
				if (OnUpdateCompletedAir != null) 
					OnUpdateCompletedAir(DFSnmpDeviceUpdateType.Header2, this);
			}
			catch (Exception E) { LastError = E.Message; }
		}
		
		//Update SNMP header 3
		public virtual async Task UpdateSnmpHeader3()
		{
			LastError = "";
			try
			{
				List<SNMPv3varBind> vl_VBL = new List<SNMPv3varBind>();
				vl_VBL.Add(new SNMPv3varBind("1.3.6.1.2.1.1.7.0", SNMPv3dataType.OctetString, ""));
				DFSnmpPRT vl_snmp = new DFSnmpPRT();
				// A single bind, so only VarBindList[0] is read.
				SnmpSendResult vl_response = await vl_snmp.SnmpSend(SnmpAgent, SNMPv3pduType.SNMP_MSG_GET, vl_VBL);
				if (vl_response.transportErrorType == SnmpSendResultType.NoError)
				{
					LastError = "";
					SysServices = vl_response.VarBindList[0].Value;
				}
				else LastError = vl_response.transportErrorPrm;
				if (OnUpdateProgressAir != null) 
					OnUpdateProgressAir(DFSnmpDeviceUpdateType.Header3, vl_response, this);
				if (OnUpdateCompletedAir != null) 
					OnUpdateCompletedAir(DFSnmpDeviceUpdateType.Header3, this);
			}
			catch (Exception E) { LastError = E.Message; }
		}
//SNMP IP + MAC
		public virtual async Task UpdateSnmpHeader4()
		{
			LastError = "";
			try
			{
				List<SNMPv3varBind> vl_VBL = new List<SNMPv3varBind>();
				vl_VBL.Add(new SNMPv3varBind("1.3.6.1.2.1.4.20.1.2", SNMPv3dataType.OctetString, ""));
				vl_VBL.Add(new SNMPv3varBind("1.3.6.1.2.1.17.1.1", SNMPv3dataType.OctetString, ""));
				DFSnmpPRT vl_snmp = new DFSnmpPRT();
				// GETNEXT is used with column OIDs and no instance, so the agent replies with the
				// first row after each. The IP address is then read from the returned OID's
				// suffix, not from its value.
				SnmpSendResult vl_response = await vl_snmp.SnmpSend(SnmpAgent, SNMPv3pduType.SNMP_MSG_GETNEXT, vl_VBL);
				if (vl_response.transportErrorType == SnmpSendResultType.NoError)
				{
					LastError = "";
					//IP address
					string vls = vl_response.VarBindList[0].OID;
					if (vls.Contains("1.3.6.1.2.1.4.20.1.2")) 
						SystemIP = vls.Substring("1.3.6.1.2.1.4.20.1.2".Length + 1, vls.Length - ("1.3.6.1.2.1.4.20.1.2".Length + 1));
					//MAC
					if (vl_response.VarBindList[1].InnerBytes.Length == 6)
						SystemMAC = BitConverter.ToString(vl_response.VarBindList[1].InnerBytes).ToUpper();
				}
				else LastError = vl_response.transportErrorPrm;
				//loopback?
				if (SystemIP == "127.0.0.1")
				{
					vl_VBL.Clear();
					vl_VBL.Add(new SNMPv3varBind(vl_response.VarBindList[0].OID, SNMPv3dataType.OctetString, ""));
					SnmpSendResult vl_response2 = await vl_snmp.SnmpSend(SnmpAgent, SNMPv3pduType.SNMP_MSG_GETNEXT, vl_VBL);
					if (vl_response2.transportErrorType == SnmpSendResultType.NoError)
					{
						string vls2 = vl_response2.VarBindList[0].OID;
						if (vls2.Contains("1.3.6.1.2.1.4.20.1.2")) 
							SystemIP = vls2.Substring("1.3.6.1.2.1.4.20.1.2".Length + 1, vls2.Length - ("1.3.6.1.2.1.4.20.1.2".Length + 1));
					}
				}
				if (OnUpdateProgressAir != null) 
					OnUpdateProgressAir(DFSnmpDeviceUpdateType.Header4, vl_response, this);
				if (OnUpdateCompletedAir != null) 
					OnUpdateCompletedAir(DFSnmpDeviceUpdateType.Header4, this);
			}
			catch (Exception E) { LastError = E.Message; }
		}
		
		public List<DFSnmpDeviceInterface> SnmpInterfaces = new List<DFSnmpDeviceInterface>();

		//SNMP if indexes
		public virtual async Task UpdateIfIndexList()
		{
			LastError = "";
			try
			{
				SnmpInterfaces.Clear();
				//
				DFSnmpPRT vl_snmp = new DFSnmpPRT();
				// Asks for a table walk of the index column, with IfCount passed as the row count.
				// A missing or non-numeric IfCount makes int.Parse throw, and the catch puts the
				// message in LastError.
				List<SnmpTableRow> vl_rows = await vl_snmp.SnmpGetTableEx(SnmpAgent, "1.3.6.1.2.1.2.2.1.1", int.Parse(IfCount));
				// Each row's value becomes the Index of a new interface. The list was cleared
				// above, so repeated calls do not pile up entries.
				foreach (SnmpTableRow vl_row in vl_rows)
				{
					SnmpInterfaces.Add(new DFSnmpDeviceInterface(vl_row.val));
				}
				// This method raises only the completed event, not a progress event.
				if (OnUpdateCompletedAir != null) 
					OnUpdateCompletedAir(DFSnmpDeviceUpdateType.IfIndexList, this);
			}
			catch (Exception E) { LastError = E.Message; }
		}

//SNMP if table
		public virtual async Task UpdateIfTable()
		{
			LastError = "";
			try
			{
				//get data from device
				foreach (string vl_index in SnmpInterfaces.Select(aaa => aaa.Index))
				{
					List<SNMPv3varBind> vl_VBL = new List<SNMPv3varBind>();
					vl_VBL.Add(new SNMPv3varBind("1.3.6.1.2.1.2.2.1.2." + vl_index, SNMPv3dataType.OctetString, ""));
					vl_VBL.Add(new SNMPv3varBind("1.3.6.1.2.1.2.2.1.5." + vl_index, SNMPv3dataType.OctetString, ""));
					vl_VBL.Add(new SNMPv3varBind("1.3.6.1.2.1.2.2.1.7." + vl_index, SNMPv3dataType.OctetString, ""));
					vl_VBL.Add(new SNMPv3varBind("1.3.6.1.2.1.2.2.1.8." + vl_index, SNMPv3dataType.OctetString, ""));
					vl_VBL.Add(new SNMPv3varBind("1.3.6.1.2.1.2.2.1.9." + vl_index, SNMPv3dataType.OctetString, ""));
					vl_VBL.Add(new SNMPv3varBind("1.3.6.1.2.1.2.2.1.6." + vl_index, SNMPv3dataType.OctetString, ""));
					//
					DFSnmpPRT vl_snmp = new DFSnmpPRT();
					SnmpSendResult vl_response = await vl_snmp.SnmpSend(SnmpAgent, SNMPv3pduType.SNMP_MSG_GET, vl_VBL);
					//try discovery
					if (vl_response.VarBindList.FirstOrDefault().Value == "prms required")
						vl_response = await vl_snmp.SnmpSend(SnmpAgent, SNMPv3pduType.SNMP_MSG_GETNEXT, vl_VBL);
					//
					if (vl_response.transportErrorType == SnmpSendResultType.NoError)
					{
						//parse row
						DFSnmpDeviceInterface vl_if = SnmpInterfaces.Where(bbb => bbb.Index == vl_index).FirstOrDefault();
						if (vl_if != null)
						{
							vl_if.Name = vl_response.VarBindList[0].Value;
							vl_if.LinkSpeed = vl_response.VarBindList[1].Value;
							vl_if.AdminState = vl_response.VarBindList[2].Value;
							vl_if.OperState = vl_response.VarBindList[3].Value;
							vl_if.LastChange = vl_response.VarBindList[4].Value;
							vl_if.MACbytes = vl_response.VarBindList[5].InnerBytes;
						}
					}
					else LastError = vl_response.transportErrorPrm;
					//update progress
					if (OnUpdateProgressAir != null) 
						OnUpdateProgressAir(DFSnmpDeviceUpdateType.IfTable, vl_response, this);
				}
				if (OnUpdateCompletedAir != null) 
					OnUpdateCompletedAir(DFSnmpDeviceUpdateType.IfTable, this);
			}
			catch (Exception) { }//ignore bad response
		}

		//update if addresses
		public virtual async Task UpdateIpAddresses()
		{
			LastError = "";
			try
			{
				// Addresses on every interface are emptied first, so each run rebuilds them from
				// scratch.
				foreach (DFSnmpDeviceInterface vl_int in SnmpInterfaces)
					vl_int.Addresses.Clear();
				//v4 table, RFC-1213, MIB-II
				DFSnmpPRT vl_snmp = new DFSnmpPRT();
				List<SnmpTableRow> vl_rows4 = await vl_snmp.SnmpGetTable(SnmpAgent, "1.3.6.1.2.1.4.20.1.2");
				foreach (SnmpTableRow vl_row in vl_rows4)
				{
					// For each IPv4 row, the value names an interface index and the OID suffix is
					// the address, e.g. "...4.20.1.2.192.168.1.10" gives 192.168.1.10. Rows whose
					// index matches no interface are dropped by the null-conditional.
					SnmpInterfaces.Where(aaa => aaa.Index == vl_row.val).FirstOrDefault()?
						.Addresses.Add(IPAddress.Parse(vl_row.oid.Substring("1.3.6.1.2.1.4.20.1.2".Length + 1)));
				}
				// Progress is raised with a null response after each of the two table walks.
				if (OnUpdateProgressAir != null) 
					OnUpdateProgressAir(DFSnmpDeviceUpdateType.IfAddressTable, null, this);
				//v6 table
				List<SnmpTableRow> vl_rows6 = await vl_snmp.SnmpGetTable(SnmpAgent, "1.3.6.1.2.1.55.1.8.1.2");
				foreach(SnmpTableRow vl_row in vl_rows6)
				{
					// The suffix is split into the interface index before the first dot, then the
					// address text from four characters past the index. For "3.16.254.128.0..."
					// that skips ".16." and leaves "254.128.0...".
					string vls = vl_row.oid.Substring("1.3.6.1.2.1.55.1.8.1.2".Length + 1);
					string indx = vls.Substring(0, vls.IndexOf("."));
					string addr = vls.Substring(indx.Length + 4);
					//
					string[] vlss = addr.Split(new char[] { '.' });
					List<byte> vlbs = new List<byte>();
					// Each dot-separated decimal becomes one byte, and the bytes build the
					// IPAddress. A part above 255 or a non-numeric part throws and ends the whole
					// method silently.
					foreach (string vls1 in vlss) vlbs.Add( Convert.ToByte(vls1));
					//
					SnmpInterfaces.Where(aaa => aaa.Index == indx).FirstOrDefault()?
						.Addresses.Add(new IPAddress(vlbs.ToArray()));
				}
				if (OnUpdateProgressAir != null) 
					OnUpdateProgressAir(DFSnmpDeviceUpdateType.IfAddressTable, null, this);
				//complete
				if (OnUpdateCompletedAir != null) 
					OnUpdateCompletedAir(DFSnmpDeviceUpdateType.IfAddressTable, this);
			}
			catch (Exception) { }//ignore bad response
		}

		//SNMP if table BW
		public virtual async Task UpdateBWUsage(int inDelaySeconds)
		{
			LastError = "";
			try
			{
				//get data from device
				foreach (DFSnmpDeviceInterface vl_if in SnmpInterfaces)
				{
					List<SNMPv3varBind> vl_VBL = new List<SNMPv3varBind>();
					// Uptime is read in the same request as the two octet counters so each sample
					// pairs the counters with the agent's own clock.
					vl_VBL.Add(new SNMPv3varBind("1.3.6.1.2.1.1.3.0", SNMPv3dataType.OctetString, ""));
					vl_VBL.Add(new SNMPv3varBind("1.3.6.1.2.1.2.2.1.10." + vl_if.Index, SNMPv3dataType.OctetString, ""));
					vl_VBL.Add(new SNMPv3varBind("1.3.6.1.2.1.2.2.1.16." + vl_if.Index, SNMPv3dataType.OctetString, ""));
					//
					DFSnmpPRT vl_snmp = new DFSnmpPRT();
					SnmpSendResult vl_response = await vl_snmp.SnmpSend(SnmpAgent, SNMPv3pduType.SNMP_MSG_GET, vl_VBL);
					if (vl_response.transportErrorType == SnmpSendResultType.NoError)
					{
						// LastGetOctets holds the first uptime sample, not an octet count; it is
						// passed later as the start time.
						vl_if.LastGetOctets = vl_response.VarBindList[0].Value;
						vl_if.InOctets = vl_response.VarBindList[1].Value;
						vl_if.OutOctets = vl_response.VarBindList[2].Value;
					}
				}
				// The wait between the two passes is the sampling interval. A zero or negative
				// value gives a zero or invalid delay, and an invalid delay ends the method
				// through the catch.
				await Task.Delay(inDelaySeconds * 1000);
				//get data from device
				string vl_time2 = "0", vl_InOctets2 = "0", vl_OutOctets2 = "0";
				foreach (DFSnmpDeviceInterface vl_if in SnmpInterfaces)
				{
					List<SNMPv3varBind> vl_VBL = new List<SNMPv3varBind>();
					vl_VBL.Add(new SNMPv3varBind("1.3.6.1.2.1.1.3.0", SNMPv3dataType.OctetString, ""));
					vl_VBL.Add(new SNMPv3varBind("1.3.6.1.2.1.2.2.1.10." + vl_if.Index, SNMPv3dataType.OctetString, ""));
					vl_VBL.Add(new SNMPv3varBind("1.3.6.1.2.1.2.2.1.16." + vl_if.Index, SNMPv3dataType.OctetString, ""));
					//
					DFSnmpPRT vl_snmp = new DFSnmpPRT();
					SnmpSendResult vl_response = await vl_snmp.SnmpSend(SnmpAgent, SNMPv3pduType.SNMP_MSG_GET, vl_VBL);
					if (vl_response.transportErrorType == SnmpSendResultType.NoError)
					{
						vl_time2 = vl_response.VarBindList[0].Value;
						vl_InOctets2 = vl_response.VarBindList[1].Value;
						vl_OutOctets2 = vl_response.VarBindList[2].Value;
						//update values
						vl_if.InBWbitsPerSecond = GetSnmpIfBW(vl_if.LastGetOctets, vl_time2, vl_if.InOctets, vl_InOctets2);
						vl_if.OutBWbitsPerSecond = GetSnmpIfBW(vl_if.LastGetOctets, vl_time2, vl_if.OutOctets, vl_OutOctets2);
					}
					else
					{
						vl_if.InBWbitsPerSecond = "0";
						vl_if.OutBWbitsPerSecond = "0";
					}
					//update progress
					if (OnUpdateProgressAir != null) 
						OnUpdateProgressAir(DFSnmpDeviceUpdateType.IfUpdateBW, vl_if, this);
				}
				if (OnUpdateCompletedAir != null) 
					OnUpdateCompletedAir(DFSnmpDeviceUpdateType.IfUpdateBW, this);
			}
			catch (Exception) { } //ignore
		}
		
		//GetSnmpIfBW
		private string GetSnmpIfBW(string inTime1, string inTime2, string inOctets1, string inOctets2)
		{
			try
			{
				// The uptime difference is divided by 100, treating the ticks as hundredths of a
				// second. Time 1000 to 1500 gives 5 seconds.
				double vl_time = (double.Parse(inTime2) - double.Parse(inTime1)) / 100;
				// Octet delta times 8 gives bits. From 10000 to 72500 octets that is 500000 bits,
				// and with the 5 seconds above the result is "100000".
				double vl_octets = (double.Parse(inOctets2) - double.Parse(inOctets1)) * 8;
				// Equal timestamps would divide by zero, so the method returns "0". Any value that
				// fails double.Parse also returns "0".
				if (vl_time != 0)
				{
					double vl_r = Math.Round(vl_octets / vl_time);
					return vl_r.ToString();
				}
				else return "0";
			}
			catch (Exception) { return "0"; }
		}

		public List<DFSnmpDeviceDisk> SnmpDisks = new List<DFSnmpDeviceDisk>();
		//SNMP disk table
		public virtual async Task UpdateDiskIndexList()
		{
			LastError = "";
			try
			{
				SnmpDisks.Clear();
				//
				DFSnmpPRT vl_snmp = new DFSnmpPRT();
				// Unlike the interface walk, this table walk takes no row count. Each row value
				// becomes a disk Index.
				List<SnmpTableRow> vl_rows = await vl_snmp.SnmpGetTable(SnmpAgent, "1.3.6.1.2.1.25.2.3.1.1");
				foreach (SnmpTableRow vl_row in vl_rows)
				{
					SnmpDisks.Add(new DFSnmpDeviceDisk(vl_row.val));
				}
				if (OnUpdateCompletedAir != null) 
					OnUpdateCompletedAir(DFSnmpDeviceUpdateType.DiskIndexList, this);
			}
			catch (Exception E) { LastError = E.Message; }
		}

//SNMP disk table
		public virtual async Task UpdateDiskTable()
		{
			LastError = "";
			try
			{
				//get data from device
				foreach (string vl_diskIndex in SnmpDisks.Select(aaa => aaa.Index))
				{
					List<SNMPv3varBind> vl_VBL = new List<SNMPv3varBind>();
					vl_VBL.Add(new SNMPv3varBind("1.3.6.1.2.1.25.2.3.1.2." + vl_diskIndex, SNMPv3dataType.OctetString, ""));
					vl_VBL.Add(new SNMPv3varBind("1.3.6.1.2.1.25.2.3.1.3." + vl_diskIndex, SNMPv3dataType.OctetString, ""));
					vl_VBL.Add(new SNMPv3varBind("1.3.6.1.2.1.25.2.3.1.5." + vl_diskIndex, SNMPv3dataType.OctetString, ""));
					vl_VBL.Add(new SNMPv3varBind("1.3.6.1.2.1.25.2.3.1.6." + vl_diskIndex, SNMPv3dataType.OctetString, ""));
					vl_VBL.Add(new SNMPv3varBind("1.3.6.1.2.1.25.2.3.1.4." + vl_diskIndex, SNMPv3dataType.OctetString, ""));
					//
					DFSnmpPRT vl_snmp = new DFSnmpPRT();
					SnmpSendResult vl_response = await vl_snmp.SnmpSend(SnmpAgent, SNMPv3pduType.SNMP_MSG_GET, vl_VBL);
					//adjust device index
					string vl_index = vl_response.VarBindList.Select(aaa => aaa.OID).FirstOrDefault()?.Split(new char[] { '.' }).Last();
					//
					if (vl_response.transportErrorType == SnmpSendResultType.NoError)
					{
						//parse row
						DFSnmpDeviceDisk vl_if = SnmpDisks.Where(bbb => bbb.Index == vl_index).FirstOrDefault();
						if (vl_if != null)
						{
							// Values map in bind order: Type, Name, Size, Used, then SectorSize.
							// The last bind was added after Size and Used, so SectorSize comes
							// last.
							vl_if.Type = vl_response.VarBindList[0].Value;
							vl_if.Name = vl_response.VarBindList[1].Value;
							vl_if.Size = vl_response.VarBindList[2].Value;
							vl_if.Used = vl_response.VarBindList[3].Value;
							vl_if.SectorSize = vl_response.VarBindList[4].Value;
						}
					}
					//update progress
					if (OnUpdateProgressAir != null) 
						OnUpdateProgressAir(DFSnmpDeviceUpdateType.DiskTable, vl_response, this);
				}
				// The completed event fires once after every disk was queried, even if some
				// replies failed the transport check.
				if (OnUpdateCompletedAir != null) 
					OnUpdateCompletedAir(DFSnmpDeviceUpdateType.DiskTable, this);
			}
			catch (Exception E) { LastError = E.Message; }
		}
	}//DFSnmpDeviceInfo
}

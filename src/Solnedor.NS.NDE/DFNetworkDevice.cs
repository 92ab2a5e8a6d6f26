/*
 * Declares the update categories and callback signatures for reporting progress of device
 * information gathering: one set for DNS, SSL, UPnP and service updates, another for SNMP header,
 * interface and disk stages.
 */
using Solnedor.Prt.NetTools;
using Solnedor.Prt.Common;
using Solnedor.Prt.Snmp;


namespace Solnedor.NS.NDE
{
    #region .: Events :.
    public enum DFNetworkDeviceUpdateInfoType
    {
        DnsInfo,
        SslInfo,
        Upnp,
        Services
    }

    /// <summary>
    /// Progress delegates carry the category and its partial result; the completed delegates carry
    /// only the category.
    /// </summary>
    public delegate void DFNetworkDeviceUpdateInfoEventHandler(DFNetworkDeviceUpdateInfoType inUpdateType, object inObject);
    public delegate void DFNetworkDeviceUpdateInfoCompletedEventHandler(DFNetworkDeviceUpdateInfoType inUpdateType);

    public enum DFSnmpDeviceUpdateType { Header, Header2, Header3, Header4, IfIndexList, IfTable, IfAddressTable, IfUpdateBW, DiskIndexList, DiskTable };
    public delegate void DFSnmpDeviceUpdateProgressEventHandler(DFSnmpDeviceUpdateType inType, object inResultObject, DFSnmpDeviceInfo sender);
    public delegate void DFSnmpDeviceUpdateCompletedProgressEventHandler(DFSnmpDeviceUpdateType inType, DFSnmpDeviceInfo sender);
    #endregion
}

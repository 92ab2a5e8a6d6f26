/*
 * UI-side state for device pages: a title and subtitle pair for simple lists, and a wrapper that
 * pairs a network device with the device page view to show.
 */
using Solnedor.NS.NDE;

namespace Solnedor.NS.DF719.AppHelper
{
    public enum DF719DevicePageShowState
    {
        Info,
        Services,
        Snmp,
        SnmpDisks,
        SnmpFDB,
    }

    public class DFSimpleListItem2
    {
        public string Title { get; set; }
        public string Subtitle { get; set; }

        public DFSimpleListItem2(string inTitle, string inSubtitle)
        {
            Title = inTitle;
            Subtitle = inSubtitle;
        }

    }

    public class DFNetworkDeviceInAppSettings
    {
        public DFNetworkDevice device { get; set; }

        /// <summary>
        /// Starts on Info, and the constructor leaves it there until a caller assigns another
        /// state.
        /// </summary>
        public DF719DevicePageShowState pageState { get; set; } = DF719DevicePageShowState.Info;

        public DFNetworkDeviceInAppSettings(DFNetworkDevice inDevice)
        {
            device = inDevice;
        }
    }


}

/*
 * Plain data holders with no behaviour of their own: two enums that name page and mode choices,
 * and three classes whose values are either set by callers or copied from constructor arguments.
 */
using System;
using System.Net.NetworkInformation;
using Solnedor.NS.NDE;
using Solnedor.Prt.Common;

namespace Solnedor.NS.DF719.AppHelper
{
    public enum DF719MainPageShowState
    {
        Saved,
        Current,
        SavedDevices,
        CurrentDevices
    }

    public enum DF719AppMode
    {
        terminal,
        scanner
    }

    public class DF719AppInstallMarker
    {
        /// <summary>
        /// Дата установки (для запроса отзыва)
        /// </summary>
        public DateTime InstallDate { get; set; }

        /// <summary>
        /// Версия установленного приложения (для запроса отзыва)
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Дата последнего запроса отзыва
        /// </summary>
        public DateTime AskRateDate { get; set; }
    }

    /// <summary>
    /// All three properties start as null until a caller assigns them.
    /// </summary>
    public class DFLinkRecord
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public string Ref { get; set; }
    }

    public class DFDefaultAppDefInfo
    {
        public string Type;
        public string Port;
        public string ShortName;
        public string FullName;

        /// <summary>
        /// Stores each argument exactly as given, with no null or format checks, so Port stays a
        /// string and is never parsed here.
        /// </summary>
        public DFDefaultAppDefInfo(string inType, string inPort, string inShortName, string inFullName)
        {
            Type = inType;
            Port = inPort;
            ShortName = inShortName;
            FullName = inFullName;
        }

    }

}

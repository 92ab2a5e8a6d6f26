/*
 * Looks up a hardware vendor by MAC prefix in a CSV table that is embedded in the assembly.
 * LoadData reads the resource on a background task, keeps the second and third comma-separated
 * fields of each data line, and then sets the ready flag. GetVendor returns an empty string until
 * that flag is set. Both methods use the same records list.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using Solnedor.Prt.Common;
using Solnedor.NS.NDE;
using static System.Environment;
using Solnedor.Prt.Snmp;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Solnedor.NS.DF719.AppHelper
{
    /// <summary>
    /// Вспомогательные методы для работы с файлом OUI
    /// Загрузка из ресурсов
    /// Поиск по фрагменту мак-адреса
    /// </summary>
    public class DF729MacDataProvider
    {
        private string ResourceName_DataFileName = "oui.csv";

        private bool ready = false;
        private List<MacRecord> records = new List<MacRecord>();

        private class MacRecord
        {
            public string mac = string.Empty;
            public string vendor = string.Empty;
        }

        public virtual string GetVendor(string inMac)
        {
            try
            {
                if (ready == false)
                {
                    return string.Empty;
                }

                while (inMac.Contains(':')) inMac = inMac.Remove(inMac.IndexOf(':'), 1);
                while (inMac.Contains('-')) inMac = inMac.Remove(inMac.IndexOf('-'), 1);

                // The address must have 12 characters once colons and dashes are removed. For
                // example, "00:1A:2B:3C:4D:5E" becomes "001A2B3C4D5E", while a dotted form such as
                // "001a.2b3c.4d5e" stays 14 characters long and returns empty.
                if (inMac.Length != 12)
                {
                    return string.Empty;
                }

                if (inMac == "000000000000") return string.Empty;

                // The first record in file order whose mac begins the address, ignoring case,
                // wins. When nothing matches, the null vendor goes to DFHelperPRT.IsNull with an
                // empty fallback.
                string ret = DFHelperPRT.IsNull(records.Where(aaa => inMac.ToUpper().StartsWith(aaa.mac.ToUpper())).FirstOrDefault()?.vendor, string.Empty);

                while (ret.Contains('\"')) ret = ret.Remove(ret.IndexOf('\"'), 1);

                return ret;
            }
            catch (Exception)
            {
                // Any exception, including one from a null inMac, gives an empty string instead of
                // propagating.
                return string.Empty;
            }
        }
        /// <summary>
        /// Асинхронная загрузка данных
        /// </summary>
        public async void LoadData()
        {
            // Because the method is async void, callers cannot await it or see its errors, so
            // readiness shows only through the ready flag.
            await Task.Run(() =>
            {
                try
                {
                    Assembly assembly = Assembly.GetExecutingAssembly();

                    // Single throws unless exactly one resource name ends with the file name. The
                    // catch below swallows that exception, so ready is not set.
                    string ResourceName = assembly.GetManifestResourceNames().Single(str => str.EndsWith(ResourceName_DataFileName));

                    string line = string.Empty;

                    records.Clear();

                    int ix = 0;

                    using (Stream stream = assembly.GetManifestResourceStream(ResourceName))
                    {
                        using (StreamReader sr = new StreamReader(stream))
                        {
                            while ((line = sr.ReadLine()) != null)
                            {
                                // The first line, with ix at zero, is a header and is skipped.
                                if (ix > 0)
                                {
                                    string[] parts = line.Split(',');

                                    // A quoted address that runs over several lines leaves lines with
                                    // fewer fields; they are skipped.
                                    if (parts.Length > 2)
                                        records.Add(new MacRecord() { mac = parts[1], vendor = parts[2] });
                                }
                                ix++;
                            }
                        }
                    }
                    ready = true;
                }
                catch (Exception)
                {

                }
            });
        }
    }

}

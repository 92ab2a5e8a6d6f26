/*
 * Decodes an integer given as text into the names of the layers whose bits are set, checking the
 * bits for 1 through 64 from lowest to highest.
 */
using System;
using System.Collections.Generic;

namespace Solnedor.Prt.Snmp
{
    public struct DFSnmpParser
    {

        public static List<string> GetFunctionLayers(string inValue)
        {
            List<string> layers = new List<string>();
            int ifunc = 0;
            try
            {
                ifunc = Convert.ToInt32(inValue);
                // (ifunc | n) == ifunc holds only when bit n is already set. For example, "72"
                // (64+8) yields "end-to-end" and then "applications".
                if ((ifunc | 1) == ifunc) layers.Add("physical");
                if ((ifunc | 2) == ifunc) layers.Add("datalink/subnetwork");
                if ((ifunc | 4) == ifunc) layers.Add("internet");
                if ((ifunc | 8) == ifunc) layers.Add("end-to-end");
                if ((ifunc | 16) == ifunc) layers.Add("level 5");
                if ((ifunc | 32) == ifunc) layers.Add("level 6");
                if ((ifunc | 64) == ifunc) layers.Add("applications");
                return layers;
            }
            catch (Exception eme)
            {
                // Text that is not a number, or is outside Int32 range, makes Convert.ToInt32
                // throw before any name is added, so an empty list comes back.
                return layers;
            }
        }

    }
}

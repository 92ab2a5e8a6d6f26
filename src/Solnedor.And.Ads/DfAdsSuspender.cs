using System;
using Solnedor.Prt.Crypto;
using Solnedor.NS.Storage;
using System.IO;

namespace Solnedor.And.Ads
{
	/// <summary>
	/// Supends showing advertisements for a specified amout of hours
	/// </summary>
    public class DfAdsSuspender
    {
        private string fileName = "AppSettings/AdsSuspender.json";
		DFUserFilesAbstract uf;

		/// <param name="inUserFiles">Interface for accessing user files</param>
        public DfAdsSuspender(DFUserFilesAbstract inUserFiles)
		{
			uf = inUserFiles;
		}

		/// <summary>
		/// Get if ads are suspended
		/// </summary>
        public bool AdsSuspended
        {
            get
            {
                try
                {
                    string st = uf.GetTextFile(fileName);
                    // The key is the runtime type name, so a subclass reads and writes with a
                    // different key than this class.
                    st = DFCryptHelper.UnpckString(st, this.GetType().ToString());
                    DateTime dt = DateTime.FromFileTimeUtc(Int64.Parse(st));
                    if (dt > DateTime.UtcNow) return true;
                    else return false;
                }
                catch (Exception)
                {
                    // A missing file, failed unpack or bad number all count as not suspended.
                    return false;
                }
            }
        }

		/// <summary>
		/// Suspend ads for inHours
		/// </summary>
		/// <param name="inHours">Number of hours</param>
        public void AdsSuspendForHours(int inHours)
        {
            try
            {
                DateTime dt = DateTime.UtcNow;
                // Zero or negative inHours stores a time that AdsSuspended reads as not suspended.
                dt = dt.AddHours(inHours);
                string st = DFCryptHelper.PckString(dt.ToFileTimeUtc().ToString(), this.GetType().ToString());
                uf.SaveTextFile(Path.GetDirectoryName(fileName), Path.GetFileName(fileName), st);
            }
            catch (Exception)
            { 
            }
        }
    }
}

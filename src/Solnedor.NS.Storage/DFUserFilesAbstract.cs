/*
 * Declares abstract operations to read, save and delete text files by folder and file name,
 * leaving how files are stored to subclasses.
 */
using System;

namespace Solnedor.NS.Storage
{
    public abstract class DFUserFilesAbstract
    {
        public abstract string GetTextFile(string inFileName);
        public abstract string GetTextFile(string inFolder, string inFileName);
        public abstract Boolean SaveTextFile(string inFolder, string inFileName, string inText);
        public abstract void DeleteFile(string inFolder, string inFileName);
    }
}

using System;

using Solnedor.NS.Storage;

using PCLStorage;

namespace Solnedor.Prt.Storage
  {
  /// <summary>
  /// Blocks on each async call with Result or Wait, so callers on a UI thread wait for the file
  /// system.
  /// </summary>
  public class DFUserFiles : DFUserFilesAbstract
    {
    public override string GetTextFile(string inFileName)
      {
      try {
        IFolder lfLocalCSTL = FileSystem.Current.LocalStorage;

        // Get the file if it exists.
        ExistenceCheckResult folderexist = lfLocalCSTL.CheckExistsAsync(inFileName).Result;
        // Throws when the file is missing; the catch then turns that into empty text, so empty
        // text and a missing file look alike.
        IFile lfSingleFile = lfLocalCSTL.GetFileAsync(inFileName).Result;

        return lfSingleFile.ReadAllTextAsync().Result;
        }
      catch (System.Exception lExc) {
        return "";
        }
      }
    public override string GetTextFile(string inFolder, string inFileName)
      {
      try {
        IFolder lfLocalCSTL = FileSystem.Current.LocalStorage;

        // Get the file if it exists.
        ExistenceCheckResult folderexist = lfLocalCSTL.CheckExistsAsync(GetFilePath(inFolder, inFileName)).Result;
        // The path joins folder and name with "/"; an empty folder means the root, as on save.
        IFile lfSingleFile = lfLocalCSTL.GetFileAsync(GetFilePath(inFolder, inFileName)).Result;

        return lfSingleFile.ReadAllTextAsync().Result;
        }
      catch (System.Exception lExc) {
        return "";
        }
      }

    public override bool SaveTextFile(string inFolder, string inFileName, string inText)
      {
      try {
        IFolder lfLocalCSTL = FileSystem.Current.LocalStorage;

        // Get the folder if it exists, otherwise create it.
        IFolder lfFolder = lfLocalCSTL.CreateFolderAsync(inFolder,
                PCLStorage.CreationCollisionOption.OpenIfExists).Result;

        // Create the file, overwriting if necessary.

        IFile lfSingleFile = lfFolder.CreateFileAsync(inFileName,
                PCLStorage.CreationCollisionOption.ReplaceExisting).Result;

        // Wait blocks until the write ends, so true is returned only after the text is stored.
        lfSingleFile.WriteAllTextAsync(inText).Wait();
        return true;
        }
      catch (System.Exception lExc) {
        return false;
        }
      }

    public override void DeleteFile(string inFolder, string inFileName)
      {
      try {

        IFolder lfLocalCSTL = FileSystem.Current.LocalStorage;

        // Get the file if it exists; a missing file throws and nothing is created.
        IFile lfSingleFile = lfLocalCSTL.GetFileAsync(GetFilePath(inFolder, inFileName)).Result;

        // Wait blocks until the file is gone, so a failed delete is caught here.
        lfSingleFile.DeleteAsync().Wait();
       }
      catch (System.Exception lExc) {
       }
      } // DeleteFile

    private static string GetFilePath(string inFolder, string inFileName)
      {
      return inFolder == "" ? inFileName : inFolder + "/" + inFileName;
      }
    } // class DFUserFiles
  } // namespace Solnedor.Prt.Storage

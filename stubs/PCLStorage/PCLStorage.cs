// Stand-in for the PCLStorage package (not served here): only the members that
// Solnedor.Prt.Storage calls, on real files under LocalApplicationData.
using System;
using System.IO;
using System.Threading.Tasks;

namespace PCLStorage
{
    public enum CreationCollisionOption { ReplaceExisting, OpenIfExists }
    public enum ExistenceCheckResult { NotFound, FileExists, FolderExists }

    public interface IFile
    {
        string Path { get; }
        Task DeleteAsync();
    }

    public interface IFolder
    {
        string Path { get; }
        Task<ExistenceCheckResult> CheckExistsAsync(string name);
        Task<IFile> GetFileAsync(string name);
        Task<IFolder> CreateFolderAsync(string desiredName, CreationCollisionOption option);
        Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option);
    }

    public class FileSystem
    {
        public static FileSystem Current { get; } = new FileSystem();

        public IFolder LocalStorage
        {
            get
            {
                string path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
                    Environment.SpecialFolderOption.Create);
                return new LocalFolder(path);
            }
        }
    }

    class LocalFile : IFile
    {
        public string Path { get; }
        public LocalFile(string path) { Path = path; }
        public Task DeleteAsync()
        {
            return Task.Run(() => File.Delete(Path));
        }
    }

    class LocalFolder : IFolder
    {
        public string Path { get; }
        public LocalFolder(string path) { Path = path; }

        string Combine(string name)
        {
            if (System.IO.Path.IsPathRooted(name)) throw new ArgumentException("A relative path is needed: " + name);
            return System.IO.Path.Combine(Path, name);
        }

        public Task<ExistenceCheckResult> CheckExistsAsync(string name)
        {
            return Task.Run(() =>
            {
                string full = Combine(name);
                if (File.Exists(full)) return ExistenceCheckResult.FileExists;
                if (Directory.Exists(full)) return ExistenceCheckResult.FolderExists;
                return ExistenceCheckResult.NotFound;
            });
        }

        public Task<IFile> GetFileAsync(string name)
        {
            return Task.Run<IFile>(() =>
            {
                string full = Combine(name);
                if (!File.Exists(full)) throw new FileNotFoundException("File not found", full);
                return new LocalFile(full);
            });
        }

        public Task<IFolder> CreateFolderAsync(string desiredName, CreationCollisionOption option)
        {
            return Task.Run<IFolder>(() =>
            {
                string full = Combine(desiredName);
                Directory.CreateDirectory(full);
                return new LocalFolder(full);
            });
        }

        public Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option)
        {
            return Task.Run<IFile>(() =>
            {
                string full = Combine(desiredName);
                File.WriteAllText(full, "");
                return new LocalFile(full);
            });
        }
    }

    public static class FileExtensions
    {
        public static Task<string> ReadAllTextAsync(this IFile file)
        {
            return File.ReadAllTextAsync(file.Path);
        }

        public static Task WriteAllTextAsync(this IFile file, string contents)
        {
            return File.WriteAllTextAsync(file.Path, contents);
        }
    }
}

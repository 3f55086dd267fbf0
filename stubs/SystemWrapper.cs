// Stand-in for the SystemWrapper library (SystemInterface.IO / SystemWrapper.IO), which no package
// registry here serves: interfaces over System.IO so callers can be given other implementations,
// and wrappers that do the real work through System.IO. Only the members this program calls.
using System.IO;

namespace SystemInterface.IO
{
    public interface IFile
    {
        bool Exists(string path);
        void Move(string sourceFileName, string destFileName);
        Stream Open(string path, FileMode mode, FileAccess access, FileShare share);
        FileAttributes GetAttributes(string path);
    }

    public interface IDirectory
    {
        bool Exists(string path);
        void CreateDirectory(string path);
        void Delete(string path);
        DirectoryInfo GetParent(string path);
        string[] GetFileSystemEntries(string path);
        string[] GetDirectories(string path);
        string[] GetFiles(string path);
    }

    public interface IPath
    {
        string GetFullPath(string path);
    }

    public interface IFileSystemWatcher
    {
        string Path { get; set; }
        NotifyFilters NotifyFilter { get; set; }
        bool EnableRaisingEvents { get; set; }
        event FileSystemEventHandler Created;
        event FileSystemEventHandler Changed;
    }
}

namespace SystemWrapper.IO
{
    using SystemInterface.IO;

    public class FileWrap : IFile
    {
        public bool Exists(string path) => File.Exists(path);
        public void Move(string sourceFileName, string destFileName) => File.Move(sourceFileName, destFileName);
        public Stream Open(string path, FileMode mode, FileAccess access, FileShare share) => File.Open(path, mode, access, share);
        public FileAttributes GetAttributes(string path) => File.GetAttributes(path);
    }

    public class DirectoryWrap : IDirectory
    {
        public bool Exists(string path) => Directory.Exists(path);
        public void CreateDirectory(string path) => Directory.CreateDirectory(path);
        public void Delete(string path) => Directory.Delete(path);
        public DirectoryInfo GetParent(string path) => Directory.GetParent(path);
        public string[] GetFileSystemEntries(string path) => Directory.GetFileSystemEntries(path);
        public string[] GetDirectories(string path) => Directory.GetDirectories(path);
        public string[] GetFiles(string path) => Directory.GetFiles(path);
    }

    public class PathWrap : IPath
    {
        public string GetFullPath(string path) => Path.GetFullPath(path);
    }

    public class FileSystemWatcherWrap : FileSystemWatcher, IFileSystemWatcher
    {
    }
}

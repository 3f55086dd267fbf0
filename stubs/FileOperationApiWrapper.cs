// Stand-in for Windows' recycle bin (the shell's file operation API): moves a file into this
// desktop's trash as the freedesktop.org trash specification lays it out, in $XDG_DATA_HOME/Trash,
// else ~/.local/share/Trash: the file under files/, a .trashinfo with its origin under info/.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using taldario.PDFCreator.Utilities.IO;
using SystemWrapper.IO;

namespace taldario.PDFCreator
{
    public class FileOperationApiWrapper
    {
        public void MoveToRecycleBinSilent(string path)
        {
            var dataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            if (string.IsNullOrEmpty(dataHome))
                dataHome = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share");
            var filesDirectory = Directory.CreateDirectory(Path.Combine(dataHome, "Trash", "files")).FullName;
            var infoDirectory = Directory.CreateDirectory(Path.Combine(dataHome, "Trash", "info")).FullName;

            var fullPath = Path.GetFullPath(path);
            var trashedPath = new UniqueFilename(Path.Combine(filesDirectory, Path.GetFileName(fullPath)),
                new DirectoryWrap(), new FileWrap(), null).CreateUniqueFileName(null);
            var escapedPath = string.Join("/", fullPath.Split('/').Select(Uri.EscapeDataString));
            File.WriteAllText(Path.Combine(infoDirectory, Path.GetFileName(trashedPath) + ".trashinfo"),
                "[Trash Info]\nPath=" + escapedPath + "\nDeletionDate=" +
                DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + "\n");
            File.Move(fullPath, trashedPath);
        }
    }
}

/*
 * Moves a processed file out of the hot folder into a destination tree that keeps the file's
 * subfolder, then removes any folders left empty. Under one lock, MoveFile checks that the file
 * exists and takes the part of its path below the hot folder root. It makes the target name
 * unique, creates the target folder and moves the file. DeleteDirectoriesIfEmpty then walks upward
 * from the source folder, deleting empty folders until it reaches the hot folder root.
 */
using System.IO;
using System.Linq;
using NLog;
using taldario.PDFCreator.Utilities;
using taldario.PDFCreator.Utilities.IO;
using SystemInterface.IO;

namespace taldario.PDFCreator.HotFolder.FileMovers
{
    public class DirectoryFileMover : IFileMover
    {
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private readonly string _destinationDirectory;
        private readonly IDirectory _directory;
        private readonly IPathUtil _pathUtil;
        private readonly IFile _file;
        private readonly string _hotFolderDirectory;

        public DirectoryFileMover(string hotFolderDirectory, string destinationDirectory, IFile file, IDirectory directory, IPathUtil pathUtil)
        {
            _hotFolderDirectory = hotFolderDirectory;
            _destinationDirectory = destinationDirectory;
            _file = file;
            _directory = directory;
            _pathUtil = pathUtil;
        }

        /// <summary>
        /// Static, so every DirectoryFileMover instance shares this lock and all their moves run
        /// one at a time.
        /// </summary>
        private static readonly object LockObject = new object();

        public void MoveFile(string originalFilePath)
        {
            // A lock is used here as this method is meant to be executed based on an event
            // we don't to risk that another thread messes with our environment
            lock (LockObject)
            {
                if (!_file.Exists(originalFilePath))
                {
                    return;
                }

                // The path must start with the hot folder path plus one separator, e.g. C:\Hot
                // with C:\Hot\a\b\x.pdf gives "a\b\x.pdf" and so subfolder "a\b"; a file directly
                // in the hot folder gives an empty subfolder, so it lands in the destination root.
                var subFolder = Path.GetDirectoryName(originalFilePath.Substring(
                    _hotFolderDirectory.Length + 1, originalFilePath.Length - (_hotFolderDirectory.Length + 1)));
                var destinationDirectory = Path.Combine(_destinationDirectory, subFolder);
                var filename = Path.GetFileName(originalFilePath);
                var destinationFilePath = Path.Combine(destinationDirectory, filename);

                // Choosing a free name before the move keeps an existing file at the destination
                // from being overwritten.
                destinationFilePath = EnsureFilenameIsUnique(destinationFilePath);
                _directory.CreateDirectory(destinationDirectory);
                _file.Move(originalFilePath, destinationFilePath);
                _logger.Info("Moving file from  {0} to {1}.", filename, destinationFilePath);

                DeleteDirectoriesIfEmpty(Path.GetDirectoryName(originalFilePath));
            }
        }

        private void DeleteDirectoriesIfEmpty(string directory)
        {
            // The walk stops when a folder is not empty or equals the hot folder path as a plain
            // string, so the root itself is never deleted.
            if (DirectoryIsEmpty(directory) && !directory.Equals(_hotFolderDirectory))
            {
                // The parent is read before the delete, since the folder is gone afterwards.
                var parentDirectory = _directory.GetParent(directory).FullName;
                _directory.Delete(directory);

                DeleteDirectoriesIfEmpty(parentDirectory);
            }
        }

        private bool DirectoryIsEmpty(string directoryPath)
        {
            return !_directory.GetFileSystemEntries(directoryPath).Any();
        }

        private string EnsureFilenameIsUnique(string destinationFilename)
        {
            var uniqueFilename = new UniqueFilename(destinationFilename, _directory, _file, _pathUtil);
            return uniqueFilename.CreateUniqueFileName(null);
        }
    }
}

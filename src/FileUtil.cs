/*
 * Wraps the file and directory queries the hot folder needs: recursive file listing, existence,
 * hidden and readability probes, and cutting token parts off a path. The default constructor uses
 * the real file system wrappers, while the other constructor takes IDirectory and IFile so the
 * queries can be swapped. Failures while listing or opening are logged and turned into partial
 * results or false instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NLog;
using SystemInterface.IO;
using SystemWrapper.IO;

namespace taldario.PDFCreator.HotFolder
{
    public class FileUtil : IFileUtil
    {
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public FileUtil(IDirectory directory, IFile file)
        {
            Directory = directory;
            File = file;
        }

        public FileUtil() : this(new DirectoryWrap(), new FileWrap())
        {
        }

        private IDirectory Directory { get; set; }
        private IFile File { get; set; }

        /// <summary>
        /// Works depth-first, so the files of all subfolders come before the files of dir itself.
        /// If the subfolder list cannot be read, the files of dir are still collected, and the
        /// reverse also holds.
        /// </summary>
        public IList<string> GetListOfAllFilesInDirectory(string dir)
        {
            var searchResult = new List<string>();

            try
            {
                foreach (var subDir in Directory.GetDirectories(dir))
                {
                    if (IsWeirdRecycleBinDirectory(subDir) == false) // Do not follow weird .Net lib file systemwatcher bug subfolder
                        searchResult.AddRange(GetListOfAllFilesInDirectory(subDir));
                }
            }
            catch (Exception ex)
            {
                _logger.Info($"Error when accessing subdirs in dir {dir}: {ex}");
            }

            try
            {
                searchResult.AddRange(Directory.GetFiles(dir));
            }
            catch (Exception ex)
            {
                _logger.Info($"Error when finding files in dir {dir}: {ex}");
            }

            return searchResult;
        }

        /// <summary>
        /// Compares only the last path segment, exactly and case-sensitively.
        /// </summary>
        private bool IsWeirdRecycleBinDirectory(string directory)
        {
            return new System.IO.DirectoryInfo(directory).Name.Equals("$RECYCLE.BIN");
        }

        public bool FileExists(string fullPath)
        {
            return File.Exists(fullPath);
        }

        /// <summary>
        /// Returns false for any failure to open, including a missing file or missing rights, not
        /// only a lock.
        /// </summary>
        public bool FileIsReadable(string fullPath)
        {
            try
            {
                // We want to open the file to test, if it's still being copied/probably placed by some other program.
                // So we use FileShare.None to disallow any other program from accessing the file
                var stream = File.Open(fullPath, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                stream.Close();
            }
            catch (Exception)
            {
                _logger.Debug("Was not able to open the file {0}", fullPath);
                return false;
            }
            return true;
        }

        public bool FileIsHidden(string fullPath)
        {
            // And we don't want to process hidden files
            return (File.GetAttributes(fullPath) & FileAttributes.Hidden) == FileAttributes.Hidden;
        }

        /// <summary>
        /// Returns the directory part in front of the first token. For C:\Out\&lt;Date&gt;\x the
        /// prefix C:\Out\ ends with a backslash and is returned as it is. For
        /// C:\Out\Job&lt;Date&gt; the prefix C:\Out\Job becomes C:\Out. Paths without '&lt;' come
        /// back unchanged.
        /// </summary>
        public string GetPathWithoutTokens(string originalPath)
        {
            if (originalPath.Contains('<') == false)
                return originalPath;

            var index = originalPath.IndexOf('<');
            var path = originalPath.Substring(0, index);

            if (path.EndsWith(@"\"))
                return path;

            return Path.GetDirectoryName(path);
        }
    }
}

using System.IO;
using NLog;
using taldario.PDFCreator.Conversion.Settings;
using taldario.PDFCreator.Conversion.Settings.HotFolder.Enums;

namespace taldario.PDFCreator.Core.Startup.HotFolder
{
    /// <summary>
    /// A hot folder starts only with an absolute hot folder path, and with an absolute target for
    /// each mover that moves into a directory. Each error is logged.
    /// </summary>
    public class HotFolderConfigChecker : IHotFolderConfigChecker
    {
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public bool CheckForStartingHotFolder(HotFolderConfig config)
        {
            var isValid = CheckPath(config.HotFolderPath, "hot folder path");

            if (config.SourceFileMover == FileMover.Directory)
                isValid &= CheckPath(config.SourceFilesPath, "target for source files");

            if (config.UnprintableFileMover == FileMover.Directory)
                isValid &= CheckPath(config.UnprintableFilesPath, "target for unprintable files");

            return isValid;
        }

        private bool CheckPath(string path, string description)
        {
            if (string.IsNullOrEmpty(path) || !Path.IsPathRooted(path))
            {
                _logger.Error("The hot folder can not start. The {0} \"{1}\" is empty or not absolute.", description, path);
                return false;
            }
            return true;
        }
    }
}

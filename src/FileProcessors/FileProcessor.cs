/*
 * Decides what happens to a single file found in a hot folder: the file is filtered out, printed
 * and then moved away, or moved to the unprintable target. ProcessFile first runs the checks in
 * IsFileProcessable. It then asks whether the file is printable through its file association or
 * through direct conversion, and only after that does it act. The constructor builds the excluded
 * folder list and both file movers from the config once, and every later call reuses them.
 * IsFileProcessable is public so that the observer can pre-screen files with the same checks
 * before it queues them.
 */
using System.Collections.Generic;
using NLog;
using taldario.PDFCreator.Conversion.Settings;
using taldario.PDFCreator.Conversion.Settings.HotFolder.Enums;
using taldario.PDFCreator.Core.Controller;
using taldario.PDFCreator.Core.DirectConversion;
using taldario.PDFCreator.Core.Printing.Printer;
using taldario.PDFCreator.Core.Printing.Printing;
using taldario.PDFCreator.Core.SettingsManagementInterface;
using taldario.PDFCreator.HotFolder.FileMovers;
using taldario.PDFCreator.Utilities;
using SystemInterface.IO;

namespace taldario.PDFCreator.HotFolder.FileProcessors
{
    public class FileProcessor : IFileProcessor
    {
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private readonly HotFolderConfig _config;
        private readonly IFileUtil _fileUtil;
        private readonly FileMoverFactory _fileMoverFactory;
        private readonly IFileAssoc _fileAssoc;
        private readonly ISettingsProvider _settings;
        private readonly IPrinterHelper _printerHelper;
        private readonly IFileConversionHelper _fileConversionHelper;
        private readonly IFile _file;
        private readonly IDirectConversionHelper _directConversionHelper;
        private readonly IPathUtil _pathUtil;

        /// <summary>
        /// Holds the Source Files and Unprintable Files subfolder paths under the hot folder. Any
        /// file inside either of them is filtered out.
        /// </summary>
        private IList<string> _folderExcludes;
        /// <summary>
        /// Both movers are created once in the constructor. Printed files go to the first mover and
        /// unprintable files to the second.
        /// </summary>
        private IFileMover _printedFilesMover;
        private IFileMover _unprintableFileMover;

        public FileProcessor(HotFolderConfig config, FileMoverFactory fileMoverFactory, IFileAssoc fileAssoc,
            ISettingsProvider settings, IPrinterHelper printerHelper, IFileConversionHelper fileConversionHelper,
            IFile file, IDirectConversionHelper directConversionHelper, IPathUtil pathUtil)
        {
            _settings = settings;
            _printerHelper = printerHelper;
            _fileConversionHelper = fileConversionHelper;
            _file = file;
            _directConversionHelper = directConversionHelper;
            _pathUtil = pathUtil;
            _fileUtil = new FileUtil();
            _fileMoverFactory = fileMoverFactory;
            _fileAssoc = fileAssoc;
            _config = config;
            // This call reads _config, which is why the fields are assigned before it.
            InitializeFolderExcludes();
            InitFileMovers(config);
        }

        /// <summary>
        /// Returns Filtered when a check fails, Success once the file has been handed to conversion
        /// and moved, and Unprintable once it has been moved to the unprintable target. Exceptions
        /// from conversion or moving are not caught here.
        /// </summary>
        public ProcessingResult ProcessFile(string path)
        {
            if (!IsFileProcessable(path))
                return ProcessingResult.Filtered;

            if (IsFilePrintable(path))
            {
                PrintAndMoveFile(path);
                return ProcessingResult.Success;
            }

            MoveFileToUnprintable(path);
            return ProcessingResult.Unprintable;
        }

        private bool IsFilePrintable(string path)
        {
            // Only IsPrintable is read from this command; the command is not run here.
            var printingDecision = new PrintCommand(path, "", _fileAssoc, _printerHelper, _file);
            // A file without a printable association still counts as printable when the direct
            // conversion helper accepts it.
            return printingDecision.IsPrintable || _directConversionHelper.IsImageOrDirectConversion(path);
        }

        /// <summary>
        /// The checks run in a fixed order and stop at the first failure, logging it as an error.
        /// </summary>
        public bool IsFileProcessable(string fullFilePath)
        {
            var fileExtension = PathSafe.GetExtension(fullFilePath);

            if (string.IsNullOrEmpty(fileExtension))
            {
                _logger.Error("File can not be processsed. The extension for file {0} is null or empty.", fullFilePath);
                return false;
            }

            if (ShouldFilterOut(fileExtension))
            {
                _logger.Error("File can not be processsed. The extension {0} was filtered out.", fileExtension);
                return false;
            }

            if (IsInExcludedFolder(fullFilePath))
            {
                _logger.Error("File can not be processsed. The file {0} was in a exluded folder.", fullFilePath);
                return false;
            }

            // FileIsHidden reads the file's attributes, which throws for a missing file, so
            // existence has to be checked first.
            if (!_fileUtil.FileExists(fullFilePath))
            {
                _logger.Error("File can not be processsed. The file {0} does not exist.", fullFilePath);
                return false;
            }

            if (_fileUtil.FileIsHidden(fullFilePath))
            {
                _logger.Error("File can not be processsed. The file {0} is hidden.", fullFilePath);
                return false;
            }

            // The comparison is exact and case-sensitive, so a name that differs only in case
            // passes this check.
            if (System.IO.Path.GetFileName(fullFilePath).Equals("desktop.ini"))
            {
                _logger.Error("File can not be processsed. desktop.ini may not be rewritten.");
                return false;
            }

            // This check comes last because it opens the file exclusively. A file that another
            // program still holds open fails here and can be picked up by a later scan.
            if (!_fileUtil.FileIsReadable(fullFilePath))
            {
                _logger.Error("File can not be processsed. The file {0} is not readable.", fullFilePath);
                return false;
            }

            return true;
        }

        /// <summary>
        /// In WhiteList mode an extension is filtered out unless it is listed. In BlackList mode a
        /// listed extension is filtered out.
        /// </summary>
        private bool ShouldFilterOut(string extension)
        {
            if (_config.FilterOption == FilterOption.NoFilter)
                return false;

            if (_config.FilterOption == FilterOption.WhiteList)
                return !_config.Filter.Contains(extension); //Contains is OwnCollection extension which ignores case

            // Any option other than NoFilter and WhiteList reaches this line and is treated as a
            // black list.
            return _config.Filter.Contains(extension);
        }

        private void InitializeFolderExcludes()
        {
            _folderExcludes = new List<string>();

            // Both paths are built from HotFolderPath with the same default names that are handed
            // to the movers below.
            var sourcePath = PathSafe.Combine(_config.HotFolderPath, HotFolderDefaultFolderNames.SourceFolderName);
            _folderExcludes.Add(sourcePath);

            var unprintablePath = PathSafe.Combine(_config.HotFolderPath, HotFolderDefaultFolderNames.UnprintableFolderName);
            _folderExcludes.Add(unprintablePath);
        }

        private bool IsInExcludedFolder(string fullFilePath)
        {
            foreach (string folder in _folderExcludes)
            {
                // Returns at the first excluded folder that contains the path. With the two
                // entries built above, the loop runs at most twice.
                if (_pathUtil.IsSubdirectory(fullFilePath, folder))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each mover takes its mover kind, default subfolder name and target path from the config,
        /// together with the hot folder path.
        /// </summary>
        private void InitFileMovers(HotFolderConfig config)
        {
            InitPrintedFilesMover(config);
            InitUnprintableFilesMover(config);
        }

        private void InitUnprintableFilesMover(HotFolderConfig config)
        {
            _logger.Info("Creating a file mover for unprintable files. HotFolder at {0}. Target folder {1}.",
                config.HotFolderPath, config.UnprintableFilesPath);
            _unprintableFileMover = _fileMoverFactory.CreateFileMover(config.UnprintableFileMover,
                HotFolderDefaultFolderNames.UnprintableFolderName,
                config.UnprintableFilesPath, config.HotFolderPath);
        }

        private void InitPrintedFilesMover(HotFolderConfig config)
        {
            _logger.Info("Creating a file mover for printed files. HotFolder at {0}. Target folder {1}.", config.HotFolderPath, config.SourceFilesPath);
            _printedFilesMover = _fileMoverFactory.CreateFileMover(config.SourceFileMover,
                HotFolderDefaultFolderNames.SourceFolderName,
                config.SourceFilesPath, config.HotFolderPath);
        }

        private void MoveFileToUnprintable(string path)
        {
            // Uses the mover kind chosen by UnprintableFileMover in the config.
            _unprintableFileMover.MoveFile(path);
        }

        private void PrintAndMoveFile(string path)
        {
            // Each file is passed as a one-item list, with the configured printer and Silent set.
            var startParameters = new AppStartParameters { Printer = _config.Printer, Silent = true };

            _fileConversionHelper.HandleFileList(new List<string> { path }, startParameters);

            // The file is moved only after HandleFileList returns. If that call throws, the file
            // stays where it is and the exception reaches the caller of ProcessFile.
            _printedFilesMover.MoveFile(path);
        }
    }
}

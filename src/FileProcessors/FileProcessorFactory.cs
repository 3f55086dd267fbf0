/*
 * Keeps the services that every FileProcessor needs and builds one processor per hot folder
 * config. Each call creates a fresh FileMoverFactory, so processors share the injected helpers but
 * not a mover factory.
 */
using taldario.PDFCreator.Conversion.Settings;
using taldario.PDFCreator.Core.Controller;
using taldario.PDFCreator.Core.DirectConversion;
using taldario.PDFCreator.Core.Printing.Printer;
using taldario.PDFCreator.Core.SettingsManagementInterface;
using taldario.PDFCreator.HotFolder.FileMovers;
using taldario.PDFCreator.Utilities;
using SystemInterface.IO;

namespace taldario.PDFCreator.HotFolder.FileProcessors
{
    public class FileProcessorFactory : IFileProcessorFactory
    {
        private readonly IFileAssoc _fileAssoc;
        private readonly ISettingsProvider _settingsProvider;
        private readonly IPrinterHelper _printerHelper;
        private readonly IFileConversionHelper _fileConversionHelper;
        private readonly IFile _file;
        private readonly IDirectConversionHelper _directConversionHelper;
        private readonly IPathUtil _pathUtil;

        public FileProcessorFactory(IFileAssoc fileAssoc, ISettingsProvider settingsProvider,
            IPrinterHelper printerHelper, IFileConversionHelper fileConversionHelper, IFile file,
            IDirectConversionHelper directConversionHelper,
            IPathUtil pathUtil)
        {
            _fileAssoc = fileAssoc;
            _settingsProvider = settingsProvider;
            _printerHelper = printerHelper;
            _fileConversionHelper = fileConversionHelper;
            _file = file;
            _directConversionHelper = directConversionHelper;
            _pathUtil = pathUtil;
        }

        /// <summary>
        /// Virtual, so a subclass can return a different processor. The config is passed on
        /// unchanged, so any token replacement must already have been applied to it.
        /// </summary>
        public virtual IFileProcessor BuildFileProcessor(HotFolderConfig config)
        {
            return new FileProcessor(config, new FileMoverFactory(), _fileAssoc, _settingsProvider, _printerHelper,
                _fileConversionHelper, _file, _directConversionHelper, _pathUtil);
        }
    }
}

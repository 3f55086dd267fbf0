// Stand-in for the conversion engine (printing a file to the printer and rendering the PDF): it
// logs each file it is handed, with the printer and the silent flag, and converts nothing.
using System.Collections.Generic;
using NLog;

namespace taldario.PDFCreator.Core.Controller
{
    public class FileConversionHelper : IFileConversionHelper
    {
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public void HandleFileList(IList<string> files, AppStartParameters appStartParameters)
        {
            foreach (var file in files)
                _logger.Info("Converting {0} with printer \"{1}\" (silent: {2})", file, appStartParameters.Printer, appStartParameters.Silent);
        }
    }
}

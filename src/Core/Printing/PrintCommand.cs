using taldario.PDFCreator.Core.Printing.Printer;
using taldario.PDFCreator.Utilities;
using SystemInterface.IO;

namespace taldario.PDFCreator.Core.Printing.Printing
{
    /// <summary>
    /// Decides whether a file can be printed through its file type's shell command: "print" for
    /// the default printer, "printto" for any other.
    /// </summary>
    public class PrintCommand
    {
        private readonly string _path;
        private readonly string _printer;
        private readonly IFileAssoc _fileAssoc;
        private readonly IPrinterHelper _printerHelper;
        private readonly IFile _file;

        /// <param name="printer">"" means the default printer</param>
        public PrintCommand(string path, string printer, IFileAssoc fileAssoc, IPrinterHelper printerHelper, IFile file)
        {
            _path = path;
            _printer = printer;
            _fileAssoc = fileAssoc;
            _printerHelper = printerHelper;
            _file = file;
        }

        public bool IsPrintable
        {
            get
            {
                if (!_file.Exists(_path))
                    return false;

                var extension = PathSafe.GetExtension(_path);
                if (string.IsNullOrEmpty(_printer) || _printer == _printerHelper.GetDefaultPrinter())
                    return _fileAssoc.HasPrint(extension);

                return _fileAssoc.HasPrintTo(extension);
            }
        }
    }
}

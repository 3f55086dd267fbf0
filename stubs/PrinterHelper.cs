// Stand-in for the system's printers: there is one, the default printer.
namespace taldario.PDFCreator.Core.Printing.Printer
{
    public class PrinterHelper : IPrinterHelper
    {
        public string GetDefaultPrinter() => "HotFolderPrinter";
    }
}

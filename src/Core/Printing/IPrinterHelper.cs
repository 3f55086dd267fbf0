/*
 * Names the default printer; PrintCommand compares the chosen printer against it.
 */
namespace taldario.PDFCreator.Core.Printing.Printer
{
    public interface IPrinterHelper
    {
        string GetDefaultPrinter();
    }
}

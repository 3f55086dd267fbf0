/*
 * Tells by extension, ignoring case, whether a file is PDF, PostScript or a raster image.
 */
namespace taldario.PDFCreator.Core.DirectConversion
{
    public interface IDirectConversionHelper
    {
        bool IsImageOrDirectConversion(string path);
    }
}

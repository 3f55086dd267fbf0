/*
 * Tells whether a path lies inside a folder, comparing full paths by whole names.
 */
namespace taldario.PDFCreator.Utilities
{
    public interface IPathUtil
    {
        bool IsSubdirectory(string path, string folder);
    }
}

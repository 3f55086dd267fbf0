/*
 * Names of the subfolders that receive moved source files and unprintable files.
 */
namespace taldario.PDFCreator.HotFolder
{
    public class HotFolderDefaultFolderNames
    {
        public static readonly string SourceFolderName = "Source Files";
        public static readonly string UnprintableFolderName = "Unprintable Files";
    }
}

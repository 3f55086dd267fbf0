/*
 * Applies tokens to a hot-folder configuration the caller passes in.
 */
using taldario.PDFCreator.Conversion.Settings;

namespace taldario.PDFCreator.HotFolder.Utilities
{
    public interface IHotFolderTokenHelper
    {
        void ApplyTokens(HotFolderConfig config);
    }
}

/*
 * Decides whether a hot folder config has the paths it needs to start.
 */
using taldario.PDFCreator.Conversion.Settings;

namespace taldario.PDFCreator.Core.Startup.HotFolder
{
    public interface IHotFolderConfigChecker
    {
        bool CheckForStartingHotFolder(HotFolderConfig config);
    }
}

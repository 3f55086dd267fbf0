/*
 * Controls hot folder watching: every configured folder at once or a single config, plus a query
 * whether one runs.
 */
using taldario.PDFCreator.Conversion.Settings;

namespace taldario.PDFCreator.UI.Presentation.UserControls.HotFolder
{
    public interface IHotFolderObserverManager
    {
        void StartWatchingAll();
        void StopWatchingAll();
        void StartWatching(HotFolderConfig config, bool sendStatistics = false);
        void StopWatching(HotFolderConfig config);
        bool IsRunning(HotFolderConfig hotFolderConfig);
    }
}

/*
 * Reports hot-folder usage: statistics about the settings at initialization, and Dau statistics.
 */
using taldario.PDFCreator.Conversion.Settings;

namespace taldario.PDFCreator.HotFolder.UsageStats
{
    public interface IHotFolderUsageStatisticsManager
    {
        void SendHotFolderInitStatistics(HotFolderSettings hotFolderSettings);
        void SendHotFolderDauStatistics();
    }
}

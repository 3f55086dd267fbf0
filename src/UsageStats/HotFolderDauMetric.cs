/*
 * Usage metric with event name HotFolder_DAU and no extra fields.
 */
using taldario.UsageStatistics;

namespace taldario.PDFCreator.HotFolder.UsageStats
{
    internal class HotFolderDauMetric : UsageMetricBase
    {
        public override string EventName => "HotFolder_DAU";
    }
}

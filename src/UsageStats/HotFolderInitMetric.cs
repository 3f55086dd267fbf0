/*
 * Usage metric sent when hot folders start, carrying config counts, domain membership and the
 * operating system.
 */
using taldario.UsageStatistics;

namespace taldario.PDFCreator.HotFolder.UsageStats
{
    internal class HotFolderInitMetric : UsageMetricBase
    {
        public override string EventName => "HotFolder_Init";
        public int NumberOfConfigs { get; set; }
        public int NumberOfActiveConfigs { get; set; }
        public bool IsDomain { get; set; }
        public int NumberOfShared { get; set; }
        public string OperatingSystem { get; set; }
    }
}

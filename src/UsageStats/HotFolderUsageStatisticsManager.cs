/*
 * Builds the two hot folder usage metrics and hands them to the base class's
 * DoSendUsageStatistics. The init metric counts all configs, the active ones, and those whose hot
 * folder path is on a network drive, and adds domain membership and the operating system. The DAU
 * metric carries no data of its own.
 */
using System.Linq;
using taldario.PDFCreator.Conversion.Settings;
using taldario.PDFCreator.Conversion.Settings.GroupPolicies;
using taldario.PDFCreator.Core.Services.EnvironmentDetection;
using taldario.PDFCreator.Core.SettingsManagementInterface;
using taldario.PDFCreator.Core.UsageStatistics;
using taldario.PDFCreator.Utilities;
using taldario.PDFCreator.Utilities.Threading;
using taldario.UsageStatistics;

namespace taldario.PDFCreator.HotFolder.UsageStats
{
    public class HotFolderUsageStatisticsManager : UsageStatisticsManagerBase, IHotFolderUsageStatisticsManager
    {
        private readonly IDomainDetector _domainDetector;
        private readonly IDriveInfoHelper _driveInfoHelper;

        public HotFolderUsageStatisticsManager(IUsageStatisticsSender sender, IOsHelper osHelper, IUsageMetricFactory usageMetricFactory,
            ISettingsProvider settingsProvider, IGpoSettings gpoSettings, IThreadManager threadManager, IDomainDetector domainDetector, IDriveInfoHelper driveInfoHelper)
            : base(sender, osHelper, usageMetricFactory, settingsProvider, gpoSettings, threadManager)
        {
            _domainDetector = domainDetector;
            _driveInfoHelper = driveInfoHelper;
        }

        public void SendHotFolderInitStatistics(HotFolderSettings hotFolderSettings)
        {
            // The metric is built inside the delegate, so the settings and drives are read
            // whenever the base class invokes it, not at the time of this call.
            DoSendUsageStatistics(() =>
            {
                var metric = UsageMetricFactory.CreateMetric<HotFolderInitMetric>();
                metric.IsDomain = _domainDetector.ComputerIsPartOfDomain();
                metric.NumberOfActiveConfigs = hotFolderSettings.HotFolderConfigs.Count(hfc => hfc.IsActive);
                metric.NumberOfConfigs = hotFolderSettings.HotFolderConfigs.Count;
                // Checks every config's hot folder path, active or not. With three configs of
                // which one lies on a network drive, the count is 1.
                metric.NumberOfShared = hotFolderSettings.HotFolderConfigs.Count(hfc => _driveInfoHelper.IsNetworkDrive(hfc.HotFolderPath));
                metric.OperatingSystem = OperatingSystem;
                return metric;
            });
        }

        public void SendHotFolderDauStatistics()
        {
            DoSendUsageStatistics(() => UsageMetricFactory.CreateMetric<HotFolderDauMetric>());
        }
    }
}

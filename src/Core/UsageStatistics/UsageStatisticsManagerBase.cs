/*
 * Base for managers that send usage metrics: subclasses use UsageMetricFactory and OperatingSystem
 * to fill a metric and pass a delegate that builds it to DoSendUsageStatistics. The checks that
 * allow sending run on the caller's thread at each call, while building and sending the metric run
 * on a new background thread named "UsageStatisticsThread".
 */
using System;
using NLog;
using taldario.PDFCreator.Conversion.Settings.GroupPolicies;
using taldario.PDFCreator.Core.SettingsManagementInterface;
using taldario.PDFCreator.Utilities;
using taldario.PDFCreator.Utilities.Threading;
using taldario.UsageStatistics;

namespace taldario.PDFCreator.Core.UsageStatistics
{
    /// <summary>
    /// Sends metrics on a background thread, unless usage statistics are disabled in the settings
    /// or by group policy.
    /// </summary>
    public abstract class UsageStatisticsManagerBase
    {
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private readonly IUsageStatisticsSender _sender;
        private readonly IOsHelper _osHelper;
        private readonly ISettingsProvider _settingsProvider;
        private readonly IGpoSettings _gpoSettings;
        private readonly IThreadManager _threadManager;

        protected UsageStatisticsManagerBase(IUsageStatisticsSender sender, IOsHelper osHelper, IUsageMetricFactory usageMetricFactory,
            ISettingsProvider settingsProvider, IGpoSettings gpoSettings, IThreadManager threadManager)
        {
            _sender = sender;
            _osHelper = osHelper;
            UsageMetricFactory = usageMetricFactory;
            _settingsProvider = settingsProvider;
            _gpoSettings = gpoSettings;
            _threadManager = threadManager;
        }

        protected IUsageMetricFactory UsageMetricFactory { get; }

        /// <summary>
        /// Asked anew at each read, on whatever thread reads it; with OsHelper this is the
        /// runtime's OS description.
        /// </summary>
        protected string OperatingSystem => _osHelper.GetOsVersion();

        /// <summary>
        /// The metric is built on the background thread too. A failure there is logged, never
        /// thrown.
        /// </summary>
        protected void DoSendUsageStatistics(Func<UsageMetricBase> createMetric)
        {
            // Both are read at each call, not cached, so a changed setting counts at the next
            // send; when either forbids sending, the delegate never runs.
            if (!_settingsProvider.Settings.EnableUsageStatistics || _gpoSettings.DisableUsageStatistics)
                return;

            // Returns without waiting; with ThreadManager the thread is a background one, so a
            // send still running does not keep the process alive.
            _threadManager.StartThread(() =>
            {
                try
                {
                    _sender.Send(createMetric());
                }
                catch (Exception ex)
                {
                    _logger.Warn(ex, "Usage statistics could not be sent.");
                }
            }, "UsageStatisticsThread");
        }
    }
}

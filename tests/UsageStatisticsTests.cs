/*
 * The test class itself implements the statistics sender, thread manager, group-policy settings
 * and drive helper. It passes itself to HotFolderUsageStatisticsManager, so every metric lands in
 * _sent. Each run of _settings and DisableUsageStatistics sets up one case. The tests cover the
 * init metric counts, one DAU metric per distinct queued file, a failure while building a metric,
 * and switching statistics off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using taldario.PDFCreator.Conversion.Settings;
using taldario.PDFCreator.Conversion.Settings.GroupPolicies;
using taldario.PDFCreator.Core.Services.EnvironmentDetection;
using taldario.PDFCreator.Core.SettingsManagement;
using taldario.PDFCreator.Core.UsageStatistics;
using taldario.PDFCreator.HotFolder.UsageStats;
using taldario.PDFCreator.Utilities;
using taldario.PDFCreator.Utilities.Threading;
using taldario.UsageStatistics;
using Xunit;

namespace taldario.PDFCreator.HotFolder.Tests
{
    public class UsageStatisticsTests : IUsageStatisticsSender, IThreadManager, IGpoSettings, IDriveInfoHelper
    {
        private readonly List<UsageMetricBase> _sent = new List<UsageMetricBase>();
        /// <summary>
        /// Statistics are on by default; the theory below switches them off.
        /// </summary>
        private readonly AppSettings _settings = new AppSettings { EnableUsageStatistics = true };

        /// <summary>
        /// The group-policy switch, set by the theory to disable statistics.
        /// </summary>
        public bool DisableUsageStatistics { get; private set; }
        void IUsageStatisticsSender.Send(UsageMetricBase metric) => _sent.Add(metric);
        /// <summary>
        /// Runs the action inline, so metrics are in _sent as soon as the call returns and no
        /// polling is needed.
        /// </summary>
        void IThreadManager.StartThread(Action action, string threadName) => action();
        /// <summary>
        /// Only paths starting with "//" count as network drives; a null path throws here.
        /// </summary>
        bool IDriveInfoHelper.IsNetworkDrive(string path) => path.StartsWith("//");

        private HotFolderUsageStatisticsManager BuildManager()
        {
            // This class is passed in once for each of the four interfaces it implements.
            return new HotFolderUsageStatisticsManager(this, new OsHelper(), new UsageMetricFactory(), new SettingsProvider(_settings),
                this, this, new DomainDetector(), this);
        }

        [Fact]
        public void Init_metric_counts_all_active_and_network_configs()
        {
            _settings.HotFolderSettings.HotFolderConfigs.AddRange(new[]
            {
                new HotFolderConfig { IsActive = true, HotFolderPath = "//server/hot" },
                new HotFolderConfig { IsActive = true, HotFolderPath = "/hot" },
                new HotFolderConfig { HotFolderPath = "/inactive" }
            });

            BuildManager().SendHotFolderInitStatistics(_settings.HotFolderSettings);

            var metric = Assert.IsType<HotFolderInitMetric>(Assert.Single(_sent));
            // Three configs in total, two of them active, and one shared ("//server/hot"); the
            // inactive config still counts in the total.
            Assert.Equal((3, 2, 1), (metric.NumberOfConfigs, metric.NumberOfActiveConfigs, metric.NumberOfShared));
            Assert.False(string.IsNullOrEmpty(metric.OperatingSystem));
        }

        [Fact]
        public void Dau_metric_goes_out_once_per_queued_file()
        {
            // Only AddToQueue is used, so the first constructor argument is left null.
            var observer = new HotFolderObserver(null, BuildManager());

            observer.AddToQueue("/hot/a.pdf");
            observer.AddToQueue("/hot/a.pdf");
            observer.AddToQueue("/hot/b.pdf");

            // Three calls give two metrics because the repeated "/hot/a.pdf" is not queued a
            // second time.
            Assert.Equal(new[] { "HotFolder_DAU", "HotFolder_DAU" }, _sent.Select(m => m.EventName));
        }

        [Fact]
        public void A_failure_while_building_a_metric_is_logged_not_thrown()
        {
            // The null path makes IsNetworkDrive throw while the metric is built; the test expects
            // no metric and no exception from the call.
            _settings.HotFolderSettings.HotFolderConfigs.Add(new HotFolderConfig { HotFolderPath = null });

            BuildManager().SendHotFolderInitStatistics(_settings.HotFolderSettings);

            Assert.Empty(_sent);
        }

        [Theory]
        [InlineData(false, false)]
        [InlineData(true, true)]
        public void Nothing_is_sent_when_disabled_in_settings_or_by_group_policy(bool enabledInSettings, bool disabledByPolicy)
        {
            _settings.EnableUsageStatistics = enabledInSettings;
            DisableUsageStatistics = disabledByPolicy;

            BuildManager().SendHotFolderDauStatistics();

            Assert.Empty(_sent);
        }
    }
}

// Stand-in for the usage statistics server: instead of sending a metric it logs the metric's event
// name and its fields as JSON.
using System.Text.Json;
using NLog;

namespace taldario.UsageStatistics
{
    public class UsageStatisticsSender : IUsageStatisticsSender
    {
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public void Send(UsageMetricBase metric)
        {
            _logger.Info("Usage statistics {0}: {1}", metric.EventName, JsonSerializer.Serialize(metric, metric.GetType()));
        }
    }
}

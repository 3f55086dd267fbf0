/*
 * Delivers one built metric; the manager base catches and logs its failures.
 */
namespace taldario.UsageStatistics
{
    public interface IUsageStatisticsSender
    {
        void Send(UsageMetricBase metric);
    }
}
